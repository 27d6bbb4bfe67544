// Each test plays the game from the example's MenuScene, in a save folder of its own.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly string saves = Directory.CreateTempSubdirectory().FullName;

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("CROSS_SAVES", saves);
        Host.Start();
    }

    public void Dispose() => Directory.Delete(saves, true);

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines) Host.Run(line);
    }

    /// <summary>Taps (or holds for the given seconds) where the world point appears on screen.</summary>
    protected static void Tap(float x, float y, float z, float hold = 0)
    {
        Vector3 s = Camera.main.WorldToScreenPoint(new Vector3(x, y, z));
        Host.Run(hold > 0 ? FormattableString.Invariant($"hold {s.x} {s.y} {hold}") : FormattableString.Invariant($"tap {s.x} {s.y}"));
    }

    protected static GameObject[] Named(params string[] names) => Engine.Live().Where(g => names.Contains(g.name)).ToArray();
    protected static GameObject[] Tiles() => Named("tile", "tile(Clone)", "test", "test(Clone)");
    protected static GameObject[] Blocks() => Named("Cube");
    protected static string Scene => Application.loadedLevelName;

    protected static void SaveAs(string name) => Run("click Save", "type name " + name, "click saveCross");

    /// <summary>Back to the menu, then opens the save with that label from the list of its kind.</summary>
    protected static void Open(string list, string label)
    {
        while (Scene != "MenuScene") Run("key Escape");
        Run("click Saves", "click " + list, "click " + label);
    }

    /// <summary>The editor with a grid of columns -1..1 and rows -1..1 (z = 105 is the top row).</summary>
    protected static void Grid3x3() => Run("click MakeCross", "drag 400 240 500 240", "drag 400 240 300 240", "drag 400 240 400 340", "drag 400 240 400 140");

    /// <summary>
    /// With drawing on, a closed rectangle with one side on x = edge and the others beyond the grid:
    /// it cuts away the column on the far side of that edge.
    /// </summary>
    protected static void Cut(float edge)
    {
        float far = -Math.Sign(edge) * 490;
        Tap(edge, -11, -220);
        Tap(edge, -11, 420);
        Tap(far, -11, 420);
        Tap(far, -11, -220);
        Tap(edge + 2, -11, -218);
    }

    protected static float[] HiddenColumns() => Tiles().Where(t => !t.GetComponent<MeshRenderer>().enabled)
        .Select(t => (float)Math.Round(t.transform.position.x)).Distinct().OrderBy(x => x).ToArray();

    /// <summary>GameScene from the editor with two tiles, at x = 0 (cell 0) and x = 105 (cell 1).</summary>
    protected static void Game2x1() => Run("click MakeCross", "drag 400 240 500 240", "click play");
}
