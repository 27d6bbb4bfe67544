// The engine's part that Unity plays on a device: opens the game, turns a typed line into a player's
// input for the frames it takes, and prints the scene as text in place of the screen.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Start must run before Run: it resets Engine, registers the scenes and steps the first frame,
/// which loads MenuScene, and every command below then steps frames from there.
/// </summary>
public static class Host
{
    /// <summary>
    /// Drag, twist and pinch are spread over this many steps, so with Move's first and last frames
    /// each takes 12 frames.
    /// </summary>
    const int Frames = 10;
    /// <summary>
    /// The middle of the 800 by 480 screen set in Start; twist and pinch put their two pointers at
    /// equal distances on either side of it.
    /// </summary>
    static readonly Vector2 centre = new Vector2(400, 240);
    const string Usage = "usage: tap X Y | hold X Y SECONDS | drag X1 Y1 X2 Y2 | twist DEGREES | pinch FACTOR | click NAME | type NAME TEXT | key Escape | wait SECONDS | marker found|lost | show";

    /// <summary>Opens MenuScene with saves in $CROSS_SAVES, or else in the user's data folder.</summary>
    public static void Start()
    {
        Engine.Reset();
        Screen.width = 800;
        Screen.height = 480;
        Application.persistentDataPath = Environment.GetEnvironmentVariable("CROSS_SAVES")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CrossBuilder");
        Directory.CreateDirectory(Application.persistentDataPath);
        // Unsubscribing first keeps a second Start from printing each loaded scene twice.
        Engine.SceneLoaded -= Loaded;
        Engine.SceneLoaded += Loaded;
        Scenes.Register();
        // LoadLevel only records the scene name; the Step after it does the load, so MenuScene
        // exists when Start returns.
        Application.LoadLevel("MenuScene");
        Engine.Step();
    }

    static void Loaded(string scene) => Console.WriteLine("scene: " + scene);

    public static void Run(string line)
    {
        // Runs of spaces give no empty words; a blank line gives no words at all, so
        // FirstOrDefault is null and falls to the usage line.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Parsed with the invariant culture, so "1.5" reads the same in any locale; a word that is
        // not a number throws FormatException, which the catch turns into the usage line.
        float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
        Vector2 P(int i) => new Vector2(F(i), F(i + 1));
        // Joins the words from i onward with single spaces, so a name with spaces still matches,
        // but a run of spaces in it becomes one.
        string Rest(int i) => string.Join(" ", w.Skip(i));
        try
        {
            switch (w.FirstOrDefault())
            {
                // Zero steps: one frame pressed at the point, then one released.
                case "tap" when w.Length == 3: Move(t => new[] { P(1) }, 0); break;
                // Frames held in place are seconds over frameTime, rounded up: 2 seconds at 1/30 s
                // a frame gives about 60.
                case "hold" when w.Length == 4: Move(t => new[] { P(1) }, (int)Math.Ceiling(F(3) / Engine.frameTime)); break;
                // With t from 0 to 1, the pointer moves in a straight line: at step 5 of 10 it is
                // halfway between the two points.
                case "drag" when w.Length == 5: Move(t => new[] { Lerp(P(1), P(3), t) }, Frames); break;
                // Two pointers 100 px from the centre turn from 0 to DEGREES at a fixed distance,
                // so only the angle between them changes.
                case "twist" when w.Length == 2: Move(t => Around(F(1) * t, 100), Frames); break;
                // The angle stays 0 and the distance grows from 100 to 100 times FACTOR: pinch 2
                // ends with pointers at x 200 and 600.
                case "pinch" when w.Length == 2: Move(t => Around(0, 100 * (1 + (F(1) - 1) * t)), Frames); break;
                case "click" when w.Length >= 2: Click(Rest(1)); break;
                case "type" when w.Length >= 3: Type(w[1], Rest(2)); break;
                case "key" when w.Length == 2 && w[1] == "Escape": Engine.Step(null, KeyCode.Escape); break;
                // An empty pointer array each frame: time passes with nothing touched.
                case "wait" when w.Length == 2: Move(t => new Vector2[0], (int)Math.Ceiling(F(1) / Engine.frameTime)); break;
                case "marker" when w.Length == 2 && (w[1] == "found" || w[1] == "lost"):
                    // The message goes to the object named "cross" and its children during the
                    // event part of one frame; with no such object, nothing is sent.
                    Engine.Step(null, KeyCode.None, () => GameObject.Find("cross")?.BroadcastMessage(w[1] == "found" ? "showCross" : "hideCross"));
                    break;
                case "show": Show(); break;
                default: Console.WriteLine(Usage); break;
            }
            // A command whose click called LoadLevel has only set the pending scene; this extra
            // frame loads it, so the next command sees the new scene.
            if (Engine.Loading) Engine.Step();
        }
        catch (FormatException)
        {
            // Only bad numbers land here; every word-count case is guarded by its when clause.
            Console.WriteLine(Usage);
        }
    }

    /// <summary>Pointers at time 0, then at each step to time 1, then released.</summary>
    static void Move(Func<float, Vector2[]> at, int steps)
    {
        Engine.Step(at(0));
        // Step i gets t = i / steps, so with 10 steps the pointers pass 0.1, 0.2 and on to 1.0
        // after the frame at 0.
        for (int i = 1; i <= steps; i++) Engine.Step(at(steps == 0 ? 1 : (float)i / steps));
        // The frame with no pointers is the one where GetMouseButtonUp reads true.
        Engine.Step();
    }

    static Vector2 Lerp(Vector2 a, Vector2 b, float t) => new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);

    static Vector2[] Around(float degrees, float radius)
    {
        // d is radius long at the given angle; the pointers sit at centre minus d and centre plus
        // d, so 90 degrees and 100 give (400, 140) and (400, 340).
        Vector2 d = new Vector2(Mathf.Cos(degrees * Mathf.Deg2Rad) * radius, Mathf.Sin(degrees * Mathf.Deg2Rad) * radius);
        return new[] { new Vector2(centre.x - d.x, centre.y - d.y), new Vector2(centre.x + d.x, centre.y + d.y) };
    }

    /// <summary>
    /// The text of the first Text on the object or under it; null when there is none.
    /// </summary>
    static string Label(GameObject g) => g.GetComponentInChildren<Text>()?.text;

    static void Click(string name)
    {
        // A button matches by object name or by label; among active objects, the first in Engine's
        // list wins.
        Button button = Engine.Live().Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null && (b.name == name || Label(b.gameObject) == name));
        if (button == null) { Console.WriteLine("no button " + name); return; }
        // The listeners run in the event part of a frame: after Start, before Update, as a real
        // click would.
        Engine.Step(null, KeyCode.None, button.onClick.Invoke);
    }

    static void Type(string name, string text)
    {
        InputField field = GameObject.Find(name)?.GetComponent<InputField>();
        if (field == null) { Console.WriteLine("no input field " + name); return; }
        // The text is set first so listeners that read the field see it, then onEndEdit fires with
        // the same text.
        field.text = text;
        Engine.Step(null, KeyCode.None, () => field.onEndEdit.Invoke(text));
    }

    /// <summary>
    /// At most one decimal, invariant culture: 12.34 prints "12.3", 5.0 prints "5".
    /// </summary>
    static string N(float f) => f.ToString("0.#", CultureInfo.InvariantCulture);

    /// <summary>The active objects as a tree, with where each appears on screen, then the UI.</summary>
    static void Show()
    {
        Console.WriteLine("scene " + Application.loadedLevelName);
        // Only root objects that are not UI; UI shows up in the buttons and texts lines below.
        foreach (GameObject root in Engine.Live().Where(g => g.transform.parent == null && !(g.transform is RectTransform)))
            Print(root.transform, "  ");
        Console.WriteLine("buttons: " + string.Join(", ", Engine.Live().Where(g => g.GetComponent<Button>() != null).Select(g => "[" + Label(g) + "] " + N(g.transform.position.x) + " " + N(g.transform.position.y))));
        Console.WriteLine("texts: " + string.Join(", ", Engine.Live().Select(g => g.GetComponent<Text>())
            .Where(t => t != null && t.transform.parent?.GetComponent<Button>() == null).Select(t => t.text)));
        foreach (InputField f in Engine.Live().Select(g => g.GetComponent<InputField>()).Where(f => f != null))
            Console.WriteLine("input " + f.name + ": " + f.text);
    }

    static void Print(Transform t, string indent)
    {
        // Returning before the loop also hides every child of an inactive object.
        if (!t.gameObject.activeSelf) return;
        Vector3 p = t.position;
        string line = indent + t.name + " at " + p + " y " + N(t.eulerAngles.y) + " scale " + t.lossyScale;
        if (t.GetComponent<Renderer>() is Renderer r) line += r.enabled ? " shown" : " hidden";
        // Skipped for a camera itself, and when no camera is tagged MainCamera.
        if (t.GetComponent<UnityEngine.Camera>() == null && UnityEngine.Camera.main is UnityEngine.Camera cam)
        {
            Vector3 s = cam.WorldToScreenPoint(p);
            line += " screen " + N(s.x) + " " + N(s.y);
        }
        Console.WriteLine(line);
        foreach (Transform child in t) Print(child, indent + "  ");
    }
}
