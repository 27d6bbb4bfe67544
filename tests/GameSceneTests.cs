// Jobs 16 to 20: building in the game scene, and its saves.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameSceneTests : GameTest
{
    /// <summary>
    /// Builds one sortable string per block: type, then cell, then rounded y angle, then position,
    /// for example "0 (1, 1, 0) y 0 at (105, 52.5, 0)", so comparisons do not depend on block
    /// order.
    /// </summary>
    static string[] Cells() => Blocks().Select(b => b.GetComponent<chunkPos>().indexOfBlock + " " + b.GetComponent<chunkPos>().cord + " y " + System.Math.Round(b.transform.eulerAngles.y) + " at " + b.transform.position).OrderBy(s => s).ToArray();

    /// <summary>A door on tile 0 and a type-4 block on tile 1, saved as "g" and opened again.</summary>
    static string[] SavedGame()
    {
        Game2x1();
        Run("click block5");
        Tap(0, 10, 0);
        Run("click block4");
        Tap(105, 10, 0);
        // Taken before saving, so callers compare the reopened scene with what was built rather
        // than with itself.
        string[] built = Cells();
        SaveAs("g");
        Open("GameSaves", "g");
        return built;
    }

    [Fact]
    public void AHorizontalDragOpensAndClosesTheBlockListAndItsButtonsPickTheType()
    {
        Game2x1();
        Transform list = GameObject.Find("BlockList").transform;
        Run("drag 20 400 200 400", "wait 1");
        // After the slide and one second of waiting, the open list stands at x 85; the reverse
        // drag below brings it back to -100.
        Assert.Equal(85, list.position.x, 1);
        Run("click block3");
        Tap(105, 10, 0);
        Assert.Equal(3, Blocks().Single().GetComponent<chunkPos>().indexOfBlock);
        Run("drag 200 400 20 400", "wait 1");
        Assert.Equal(-100, list.position.x, 1);
    }

    [Fact]
    public void OnAWideScreenTheBlockListStopsWhereItsSlideEndedWhileTheDragIsHeld()
    {
        Screen.width = 1600;
        Game2x1();
        // A drag 200 px to the right over 20 frames, then held for 40 more.
        for (int i = 0; i <= 60; i++) Engine.Step(new[] { new Vector2(20 + 10 * System.Math.Min(i, 20), 400) });
        Engine.Step();
        Assert.Equal(0, GameObject.Find("Break").transform.position.x, 1);
    }

    [Fact]
    public void ATapBuildsOnATileAndBesideTheFaceOfABlockInsideTheGrid()
    {
        Game2x1();
        Tap(105, 10, 0);
        Tap(105, 104.5f, 0);
        Tap(105, 30, -52.5f);
        Run("twist 90");
        Tap(52.5f, 30, 10);
        // Cell y index n sits at world y (n − 0.5) × 105, so 1 gives 52.5 and 2 gives 157.5; since
        // only three blocks are expected, the tap at z -52.5 adds none.
        Assert.Equal(new[] { "0 (0, 1, 0) y 0 at (0, 52.5, 0)", "0 (1, 1, 0) y 0 at (105, 52.5, 0)", "0 (1, 2, 0) y 0 at (105, 157.5, 0)" }, Cells());
    }

    [Fact]
    public void DoorsTakeTwoCellsAndTypeNineReservesTheCellAboveIt()
    {
        Game2x1();
        Run("click block5");
        Tap(0, 10, 0);
        Run("click block9");
        Tap(105, 10, 0);
        Tap(105, 104.5f, 0);
        Run("click block4");
        Tap(0, 208.5f, 0);
        // A door on a tile whose cell above is taken is not built.
        Run("click block5");
        Tap(105, -6, -52.5f);
        // The door fills two cells as types 5 and 6, the tap on top of the type-9 block adds
        // nothing, and the type-4 block lands at index 3, y 262.5.
        Assert.Equal(new[] { "4 (0, 3, 0) y 180 at (0, 262.5, 0)", "5 (0, 1, 0) y 270 at (0, 52.5, 0)", "6 (0, 2, 0) y 270 at (0, 157.5, 0)", "9 (1, 1, 0) y 0 at (105, 52.5, 0)" }, Cells());
    }

    [Fact]
    public void AHoldRemovesABlockAndBothHalvesOfADoor()
    {
        Game2x1();
        Run("click block5");
        Tap(0, 10, 0);
        Tap(0, 30, -52.5f, 0.5f);
        // A hold of 0.5 removes nothing; one of 1.2 takes away both door cells together, and a new
        // tap can then rebuild both.
        Assert.Equal(2, Blocks().Length);
        Tap(0, 30, -52.5f, 1.2f);
        Assert.Empty(Blocks());
        Tap(0, 10, 0);
        Assert.Equal(2, Blocks().Length);
    }

    [Fact]
    public void RemovingATypeNineBlockFreesTheCellItReserved()
    {
        Game2x1();
        Run("click block9");
        Tap(105, 10, 0);
        Tap(105, 30, -52.5f, 1.2f);
        Run("click block0");
        Tap(105, 10, 0);
        Tap(105, 104.5f, 0);
        Assert.Equal(2, Blocks().Length);
    }

    [Fact]
    public void RemovingATypeNineBuiltBesideABlockKeepsTheCellAboveItTaken()
    {
        // One column of two tiles: cell z 0 at world z 0, cell z 1 in front of it at z = -105.
        Run("click MakeCross", "drag 400 240 400 140", "click play");
        Tap(0, 10, 0);
        Tap(0, 104.5f, 0);
        Run("click block9");
        Tap(0, 157.5f, -52.5f);
        Run("click block0");
        Tap(0, 209.5f, -105);
        Tap(0, 157.5f, -157.5f, 1.2f);
        Assert.Equal(3, Blocks().Length);
        // Index [0, 3, 1] is cell x 0, y 3 (world y 262.5) and z 1 (world z -105); it must still
        // read as taken after the type-9 block is held away.
        Assert.True(GameObject.Find("ClickHandler").GetComponent<showCube>().chunk[0, 3, 1]);
    }

    [Fact]
    public void SavingAGameWritesItAndSwitchesGesturesAndTapsBackOn()
    {
        Game2x1();
        GameObject rotateCross = GameObject.Find("RotateCross");
        Run("click Save");
        // Saving must switch all three handlers back on, so the later twist turns the cross by
        // about 30 degrees.
        Assert.False(rotateCross.GetComponent<rotate_Handler>().enabled);
        Run("type name g", "click saveCross");
        Assert.True(File.Exists(Path.Combine(saves, "g.gamedat")));
        Assert.True(rotateCross.GetComponent<rotate_Handler>().enabled && rotateCross.GetComponent<scale_Handler>().enabled && rotateCross.GetComponent<clickHandler>().enabled);
        Run("twist 30");
        Assert.InRange(rotateCross.transform.eulerAngles.y, 29, 31);
    }

    [Fact]
    public void AnOpenedGameBringsBackItsTilesAndBlocks()
    {
        string[] built = SavedGame();
        Assert.Equal("GameScene", Scene);
        Assert.Equal(2, Tiles().Length);
        Assert.Equal(3, built.Length);
        Assert.Equal(built, Cells());
    }

    [Fact]
    public void AnOpenedGameKeepsTheCellsOfItsBlocksTaken()
    {
        SavedGame();
        // This tap must add nothing, so the count stays at the three cells restored from the save.
        Tap(105, -6, -52.5f);
        Assert.Equal(3, Blocks().Length);
    }

    [Fact]
    public void ADoorOfAnOpenedGameIsRemovedWhole()
    {
        SavedGame();
        Tap(0, 30, -52.5f, 1.2f);
        // Holding the lower door half must take both halves, leaving only the type-4 block.
        Assert.Equal(new[] { 4 }, Blocks().Select(b => b.GetComponent<chunkPos>().indexOfBlock));
    }
}
