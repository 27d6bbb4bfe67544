// Jobs 8 to 15: the cross editor, its saves and the way to the game.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class CrossEditorTests : GameTest
{
    /// <summary>
    /// World y angle of the object named RotateCross; a quarter turn reads close to 90 but not
    /// exactly, which is why the tests check it with InRange.
    /// </summary>
    static float Turn => GameObject.Find("RotateCross").transform.eulerAngles.y;
    /// <summary>
    /// True when a tile stands within 0.01 of (x, 0, z), a margin for the float drift of turned and
    /// scaled transforms.
    /// </summary>
    static bool Has(float x, float z) => Tiles().Any(t => (t.transform.position - new Vector3(x, 0, z)).magnitude < 0.01f);

    [Fact]
    public void SwipesGrowTheGridAndAddSwitchesToRemoving()
    {
        Run("click MakeCross", "drag 400 240 500 240");
        // The rightward swipe must leave a tile at x 105, one grid step from the first tile at 0.
        Assert.True(Has(105, 0));
        Run("drag 400 240 300 240", "click add", "drag 400 240 500 240");
        Assert.Equal(new[] { 0f, 105f }, Tiles().Select(t => t.transform.position.x).OrderBy(x => x));
        // After add is clicked again, the upward swipe (y 240 to 340) must give the fourth tile,
        // at (105, 0, 105).
        Run("click add", "drag 400 240 400 340");
        Assert.Equal(4, Tiles().Length);
        Assert.True(Has(105, 105));
    }

    [Fact]
    public void ATwistTurnsTheCrossAndLaterColumnsFollowTheTurn()
    {
        Run("click MakeCross", "twist 90", "drag 400 240 500 240");
        Assert.InRange(Turn, 89, 91);
        // The same swipe after a 90 degree turn lands at (0, -105) rather than (105, 0), because
        // turning +x by 90 degrees about y gives -z.
        Assert.True(Has(0, -105));
    }

    [Fact]
    public void APinchScalesTheCrossAndLaterTilesMatchIt()
    {
        Run("click MakeCross", "pinch 2", "drag 400 240 500 240");
        Assert.Equal(2, GameObject.Find("cross").transform.localScale.x, 3);
        // With scale 2, one grid step becomes 2 × 105 = 210, and the new clone's lossyScale must
        // also read 2.
        Assert.True(Has(210, 0));
        Assert.Equal(2, Named("tile(Clone)").Single().transform.lossyScale.x, 3);
    }

    [Fact]
    public void GesturesSwitchedOffDoNothingUntilSwitchedOn()
    {
        Run("click MakeCross", "click gestures", "drag 400 240 500 240", "twist 90", "pinch 2");
        // While switched off, the swipe, twist and pinch must leave one tile, a turn of 0 and a
        // scale of 1.
        Assert.Single(Tiles());
        Assert.Equal(0, Turn, 3);
        Assert.Equal(1, GameObject.Find("cross").transform.localScale.x, 3);
        Run("click gestures", "drag 400 240 500 240");
        Assert.Equal(2, Tiles().Length);
    }

    [Fact]
    public void CutLinesHideTheTilesOutsideAndDeleteShowsThemAgain()
    {
        Grid3x3();
        Run("marker found", "click draw");
        Assert.Equal("Delete Cross", GameObject.Find("draw").GetComponentInChildren<UnityEngine.UI.Text>().text);
        Cut(60);
        Assert.Equal(new[] { 105f }, HiddenColumns());
        int lines = Named("Line(Clone)").Length;
        Tap(0, -11, 300);
        Assert.Equal(lines, Named("Line(Clone)").Length);
        Run("click delete");
        Assert.Empty(HiddenColumns());
        Run("marker lost");
        // With the marker lost, all three columns -105, 0 and 105 are expected as hidden, even
        // after delete emptied the list.
        Assert.Equal(new[] { -105f, 0f, 105f }, HiddenColumns());
        // A drag is no tap: it places no point.
        Run("drag 400 300 600 300");
        Assert.Empty(GameObject.Find("Lines").GetComponent<makeLine>().saveLines);
    }

    [Fact]
    public void ASaveHoldsOnlyTheLinesOnScreen()
    {
        Grid3x3();
        Run("click draw");
        Cut(60);
        SaveAs("first");
        Open("CrossSaves", "first");
        Assert.Equal("first.crossdat", GameObject.Find("load").GetComponent<load>().nameOfSave);
        // Nine tiles are the whole 3 × 3 grid; only the column at x 105 must come back hidden.
        Assert.Equal(9, Tiles().Length);
        Assert.Equal(new[] { 105f }, HiddenColumns());
        Run("click delete", "click draw");
        Cut(-60);
        SaveAs("second");
        Open("CrossSaves", "second");
        // Delete removed the first cut before the second cut was made, so this save brings back
        // only the column at -105.
        Assert.Equal(new[] { -105f }, HiddenColumns());
    }

    [Fact]
    public void ATwistTurnsAnOpenedCrossFromWhereItStands()
    {
        Run("click MakeCross", "twist 90");
        SaveAs("turned");
        Open("CrossSaves", "turned");
        Assert.InRange(Turn, 89, 91);
        Run("twist 10");
        Assert.InRange(Turn, 99, 101);
    }

    [Fact]
    public void SavingUnderAnExistingNameAsksAndYesOverwrites()
    {
        Run("click MakeCross");
        SaveAs("a");
        Assert.True(File.Exists(Path.Combine(saves, "a.crossdat")));
        Run("drag 400 240 500 240");
        SaveAs("a");
        Assert.NotNull(GameObject.Find("AskToOverride"));
        Run("click Yes");
        Assert.Null(GameObject.Find("AskToOverride"));
        Open("CrossSaves", "a");
        // Yes replaced the one-tile save with the two-tile state.
        Assert.Equal(2, Tiles().Length);
    }

    [Fact]
    public void NoClosesThePromptAndKeepsTheSave()
    {
        Run("click MakeCross");
        SaveAs("a");
        Run("drag 400 240 500 240");
        SaveAs("a");
        Run("click No");
        Assert.Null(GameObject.Find("AskToOverride"));
        Assert.Null(GameObject.Find("SaveButtons"));
        Assert.NotNull(GameObject.Find("DownList"));
        Open("CrossSaves", "a");
        // No left the first save, with its single tile, on disk.
        Assert.Single(Tiles());
    }

    [Fact]
    public void EscapeStepsBackOnePanelAtATimeThenToTheMenu()
    {
        Run("click MakeCross");
        SaveAs("a");
        SaveAs("a");
        Run("key Escape");
        Assert.Null(GameObject.Find("AskToOverride"));
        Assert.NotNull(GameObject.Find("SaveButtons"));
        Run("key Escape");
        Assert.Null(GameObject.Find("SaveButtons"));
        Assert.NotNull(GameObject.Find("DownList"));
        Run("key Escape");
        Assert.Equal("MenuScene", Scene);
        Assert.Null(GameObject.Find("nextLevel"));
    }

    [Fact]
    public void PlayOpensTheGameWithTheTilesStillShown()
    {
        Grid3x3();
        Run("click draw");
        Cut(60);
        Run("click play");
        Assert.Equal("GameScene", Scene);
        // The cut hid the column at x 105, so 9 − 3 = 6 tiles reach GameScene, in columns -105 and
        // 0; x is rounded because world positions drift slightly.
        Assert.Equal(6, Tiles().Length);
        Assert.Equal(new[] { -105f, 0f }, Tiles().Select(t => (float)System.Math.Round(t.transform.position.x)).Distinct().OrderBy(x => x));
    }
}
