// Jobs 1 to 7: the menu and the save list.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Checks the menu's navigation and the save lists: each test writes empty files into its own save
/// folder, drives the game with text commands, and then checks the scene name, the buttons' labels
/// and positions, or the files left on disk.
/// </summary>
public class MenuAndSavesTests : GameTest
{
    /// <summary>
    /// The files are empty, so only their names and extensions matter to the lists.
    /// </summary>
    void Files(params string[] names)
    {
        foreach (string name in names) File.WriteAllText(Path.Combine(saves, name), "");
    }

    /// <summary>
    /// Sorting makes the check independent of the order the buttons were built in.
    /// </summary>
    static string[] Labels(string name) => Named(name).Select(b => b.GetComponentInChildren<Text>().text).OrderBy(l => l).ToArray();

    [Fact]
    public void TheMenuOpensTheEditorAndTheSaveListAndEscapeComesBack()
    {
        Assert.Equal("MenuScene", Scene);
        Run("click Saves");
        Assert.Equal("SavesScene", Scene);
        Run("key Escape");
        Assert.Equal("MenuScene", Scene);
        Run("click MakeCross");
        Assert.Equal("MakeCrossScene", Scene);
    }

    [Fact]
    public void EachListShowsItsOwnSavesByNameAndHidesTheOther()
    {
        // The label "a" for "a.b.crossdat" shows that a name is cut at its first dot.
        Files("a.b.crossdat", "c.crossdat", "g.gamedat");
        Run("click Saves", "click CrossSaves");
        Assert.Equal(new[] { "a", "c" }, Labels("crossSave"));
        float[] rows = Named("crossSave").Select(b => b.transform.position.y).OrderBy(y => y).ToArray();
        Assert.Equal(80, rows[1] - rows[0], 3);
        Run("click GameSaves");
        Assert.Empty(Named("crossSave"));
        Assert.Equal(new[] { "g" }, Labels("gameSave"));
        Run("click CrossSaves");
        Assert.Equal(2, Named("crossSave").Length);
        Assert.Empty(Named("gameSave"));
    }

    [Fact]
    public void DeleteAllRemovesEverySaveAndNothingElse()
    {
        Files("a.crossdat", "g.gamedat", "notes.txt");
        Run("click Saves", "click DeleteAll");
        // A file without a save extension stays.
        Assert.Equal(new[] { "notes.txt" }, Directory.GetFiles(saves).Select(Path.GetFileName));
    }

    [Fact]
    public void EachDragMovesTheListByThePointersOwnMovement()
    {
        Files(Enumerable.Range(0, 8).Select(i => "s" + i + ".crossdat").ToArray());
        Run("click Saves", "click CrossSaves");
        float Top() => Named("crossSave").Max(b => b.transform.position.y);
        float top = Top();
        Run("drag 200 100 200 140");
        Assert.Equal(top + 40, Top(), 2);
        // This drag starts somewhere else but adds another 40, so the list follows the pointer's
        // movement, not its starting position.
        Run("drag 200 300 200 340");
        Assert.Equal(top + 80, Top(), 2);
    }
}
