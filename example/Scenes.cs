// The game's four scenes, built in code as Unity would build them from its scene files. Art is blank:
// a mesh is only its bounds. Tiles are 105 wide, as the blocks are: unit cubes that showCube scales by 105.
using TouchScript.Gestures;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Each builder only creates objects and wires fields and listeners; Engine runs it during a scene
/// load, and the scripts' Start methods run after it returns.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // These names must match the ones passed to Application.LoadLevel; Engine looks them up
        // without regard to case.
        Engine.Register("MenuScene", Menu);
        Engine.Register("SavesScene", Saves);
        Engine.Register("MakeCrossScene", MakeCross);
        Engine.Register("GameScene", Game);
    }

    static void Menu()
    {
        // Ui takes screen pixels, so (400, 240) is the centre of the 800 by 480 screen.
        Transform canvas = Ui("Canvas", null, 400, 240);
        // A click only queues the scene; it loads on the next frame.
        Button(canvas, "MakeCross", 400, 300, () => Application.LoadLevel("MakeCrossScene"));
        Button(canvas, "Saves", 400, 200, () => Application.LoadLevel("SavesScene"));
    }

    static void Saves()
    {
        new GameObject("load").AddComponent<load>();
        Transform canvas = Ui("Canvas", null, 400, 240);
        // A button with no listeners: params leaves onClick empty.
        Button(canvas, "Button", 400, 400);
        GameObject image = Ui("image", canvas, 400, 240).gameObject;
        // The image starts inactive and reaches listOfSaves through its image field.
        image.SetActive(false);
        GameObject list = Ui("SaveList", canvas, 400, 240).gameObject;
        listOfSaves saves = list.AddComponent<listOfSaves>();
        saves.image = image;
        list.AddComponent<listOfSavesScroll>();
        list.AddComponent<loadbackButtonHandler>();
        // The top row, at y 450, calls listOfSaves methods directly.
        Button(canvas, "CrossSaves", 100, 450, saves.clickShowCrossSaves);
        Button(canvas, "GameSaves", 250, 450, saves.clickShowGameSaves);
        Button(canvas, "DeleteAll", 700, 450, saves.deleteAll);
    }

    static void MakeCross()
    {
        // With no parent the camera stays put whatever is done to RotateCross; in GameScene it is
        // a child of RotateCross instead.
        Camera(null);
        GameObject lines = new GameObject("Lines");
        makeLine drawing = lines.AddComponent<makeLine>();
        GameObject line = new GameObject("Line", lines.transform);
        line.AddComponent<LineRenderer>();
        line.AddComponent<BoxCollider>();
        GameObject rotateCross = Gestures();
        GameObject cross = new GameObject("cross", rotateCross.transform);
        GameObject tile = Tile("tile", cross.transform);
        // The one starting tile sits on layer 8, which Tile sets.
        tile.AddComponent<colidDetect>();
        // Below the tiles, scaled with them, so that it never touches them.
        GameObject ground = new GameObject("ground", cross.transform) { layer = 9 };
        // The tile's mesh reaches down to y -10 and the ground's 2-high box spans -13 to -11,
        // leaving a gap of 1 at scale 1.
        ground.transform.position = new Vector3(0, -12, 0);
        ground.AddComponent<BoxCollider>().size = new Vector3(5000, 2, 5000);
        pan_handler pan = rotateCross.AddComponent<pan_handler>();
        pan.block = tile;
        pan.parent = cross;
        rotateCross.AddComponent<rotate_Handler>();
        rotateCross.AddComponent<scale_Handler>();
        // Layers 8 and 9, mask 768: the tiles and the ground.
        rotateCross.AddComponent<clickHandler>().layerMask = 1 << 8 | 1 << 9;
        loadSave saving = rotateCross.AddComponent<loadSave>();
        saving.block = tile;
        enableGestureHandler gestures = rotateCross.AddComponent<enableGestureHandler>();
        nextLevelCross nextLevel = new GameObject("nextLevel").AddComponent<nextLevelCross>();

        Transform canvas = Ui("Canvas", null, 400, 240);
        // The bottom bar at y 30; its buttons sit 100 px apart from x 50, with Save at 550 added
        // by SavePanels.
        GameObject downList = Ui("DownList", canvas, 400, 30).gameObject;
        Button(downList.transform, "add", 50, 30, pan.add);
        // The label found is the draw button's Text child, whose text is then replaced by "Add
        // Cross".
        Transform label = Button(downList.transform, "draw", 150, 30, () => rotateCross.SendMessage("doLine")).GetComponentInChildren<Text>().transform;
        label.GetComponent<Text>().text = "Add Cross";
        label.gameObject.AddComponent<changeText>();
        // Listeners run in the order added, so a click sends doLine to RotateCross before the
        // label gets ChangeText.
        label.parent.GetComponent<Button>().onClick.AddListener(() => label.SendMessage("ChangeText"));
        Button(downList.transform, "delete", 250, 30, () => lines.SendMessage("delete"));
        Button(downList.transform, "gestures", 350, 30, gestures.switchGestureWithoutClick);
        Button(downList.transform, "play", 450, 30, nextLevel.playGame);
        // The panel SavePanels returns the listener from, here named SaveButtons, is what loadSave
        // gets to show.
        saving.askTo = SavePanels(canvas, "SaveButtons", "AskToOverride", downList, ".crossdat", rotateCross).gameObject;
    }

    static void Game()
    {
        GameObject rotateCross = Gestures();
        // The camera hangs under RotateCross at the same local offset as in MakeCrossScene.
        Camera(rotateCross.transform);
        GameObject cross = new GameObject("cross");
        GameObject test = Tile("test", cross.transform);
        // The starting tile is tagged "cross", while its parent keeps the name "cross".
        test.tag = "cross";
        test.AddComponent<chunkPos>();
        // An object with no components: only its name is given.
        new GameObject("cubeHandler");
        GameObject crossHandler = new GameObject("crossHandler");
        loadSave saving = crossHandler.AddComponent<loadSave>();
        saving.block = test;
        crossHandler.AddComponent<loadCrossAndGame>();
        enableGestureHandler gestures = crossHandler.AddComponent<enableGestureHandler>();
        showCube builder = new GameObject("ClickHandler").AddComponent<showCube>();
        // ~0 sets every bit, so this mask takes every layer.
        builder.layerMask = ~0;
        builder.blocks = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            // Prefab takes the block and its tree out of Engine's object list, so no search finds
            // it and none of its behaviours run until it is cloned.
            builder.blocks[i] = Engine.Prefab(new GameObject("block" + i));
            // A unit cube's bounds, 1 on each side, which showCube scales up to a tile's 105.
            builder.blocks[i].AddComponent<MeshFilter>().mesh = new Mesh { bounds = new Bounds(Vector3.zero, new Vector3(1, 1, 1)) };
            builder.blocks[i].AddComponent<MeshRenderer>();
        }
        rotateCross.AddComponent<rotate_Handler>();
        rotateCross.AddComponent<scale_Handler>();
        pan_handler pan = rotateCross.AddComponent<pan_handler>();
        pan.block = test;
        pan.parent = cross;
        // Growing the grid is no job of this scene: its pan_handler starts switched off.
        pan.enabled = false;
        // No layerMask is set here, unlike MakeCrossScene.
        rotateCross.AddComponent<clickHandler>();

        Transform canvas = Ui("Canvas", null, 400, 240);
        // Centred at x -100 and 200 wide, the panel spans x -200 to 0, just off the left edge of
        // the screen.
        RectTransform blockList = (RectTransform)Ui("BlockList", canvas, -100, 240);
        blockList.sizeDelta = new Vector2(200, 480);
        showBlockPanel panel = blockList.gameObject.AddComponent<showBlockPanel>();
        panel.BlockList = blockList.gameObject;
        panel.Break = Ui("Break", blockList, -200, 240).gameObject;
        for (int i = 0; i < 10; i++)
        {
            // A copy per pass: the lambdas would all share i otherwise and see 10 once the loop
            // ends.
            int index = i;
            // Buttons step down 45 px from y 450: block9 sits at 45.
            Button(blockList, "block" + i, -100, 450 - 45 * i, () => builder.changeIndexOfTexture(index));
        }
        builder.BlockList = blockList.gameObject;
        GameObject downList = Ui("DownList", canvas, 400, 30).gameObject;
        // The same panels as in MakeCrossScene but for .gamedat saves, with gestures switched when
        // the panel opens.
        inputFiledListener listener = SavePanels(canvas, "Save", "Overide", downList, ".gamedat", crossHandler, gestures.switchGestureWithClick);
        saving.askTo = listener.gameObject;
        // showCube gets the very panel and prompt objects the listener holds.
        builder.Save = listener.SaveButtons;
        builder.Overide = listener.AskToOverride;
    }

    /// <summary>
    /// The save panel with its name field and saveCross button, the override prompt, the Save button
    /// that opens the panel from the DownList, and backButtonHandler over the three.
    /// </summary>
    static inputFiledListener SavePanels(Transform canvas, string panelName, string askName, GameObject downList, string koncovka, GameObject load, UnityAction onOpen = null)
    {
        GameObject panel = Ui(panelName, canvas, 400, 300).gameObject;
        GameObject field = Ui("name", panel.transform, 400, 300).gameObject;
        field.AddComponent<InputField>();
        field.AddComponent<inputField>();
        // The listener sits on the saveCross button inside the panel, and its fields are filled
        // below.
        inputFiledListener listener = Button(panel.transform, "saveCross", 400, 250).gameObject.AddComponent<inputFiledListener>();
        GameObject ask = Ui(askName, canvas, 400, 240).gameObject;
        // Yes and No report the answer to the listener, true or false.
        Button(ask.transform, "Yes", 350, 240, () => listener.answer(true));
        Button(ask.transform, "No", 450, 240, () => listener.answer(false));
        listener.koncovka = koncovka;
        listener.load = load;
        listener.saveName = field;
        listener.SaveButtons = panel;
        listener.AskToOverride = ask;
        listener.Downlist = downList;
        // Opening the panel hides the bar and then runs onOpen when one was given.
        Button(downList.transform, "Save", 550, 30, () => { panel.SetActive(true); downList.SetActive(false); onOpen?.Invoke(); });
        backButtonHandler back = new GameObject("backButton", canvas).AddComponent<backButtonHandler>();
        back.SaveButtons = panel;
        back.AskToOverride = ask;
        back.DownList = downList;
        // Both panels start hidden, switched off only after every field has been wired.
        panel.SetActive(false);
        ask.SetActive(false);
        return listener;
    }

    static GameObject Gestures()
    {
        GameObject rotateCross = new GameObject("RotateCross");
        rotateCross.AddComponent<PanGesture>();
        rotateCross.AddComponent<RotateGesture>();
        rotateCross.AddComponent<ScaleGesture>();
        return rotateCross;
    }

    /// <summary>The AR camera, slanted 45 degrees over the board, orthographic: 1.25 units a pixel.</summary>
    static void Camera(Transform parent)
    {
        // The MainCamera tag is what makes this Camera.main, which Host reads when printing screen
        // positions.
        GameObject camera = new GameObject("ARCamera", parent) { tag = "MainCamera" };
        // From (0, 700, -700), pitched down 45 degrees, the camera looks straight at the origin.
        camera.transform.localPosition = new Vector3(0, 700, -700);
        camera.transform.localRotation = Quaternion.Euler(45, 0, 0);
        camera.AddComponent<Camera>().orthographicSize = 300;
    }

    static GameObject Tile(string name, Transform parent)
    {
        GameObject tile = new GameObject(name, parent) { layer = 8 };
        // A tile is 105 wide and deep and 20 high, centred on its origin.
        tile.AddComponent<MeshFilter>().mesh = new Mesh { bounds = new Bounds(Vector3.zero, new Vector3(105, 20, 105)) };
        tile.AddComponent<MeshRenderer>();
        tile.AddComponent<BoxCollider>();
        return tile;
    }

    /// <summary>A UI object; its position is in screen pixels.</summary>
    static Transform Ui(string name, Transform parent, float x, float y)
    {
        Transform ui = new GameObject(name, parent, true).transform;
        ui.position = new Vector3(x, y, 0);
        return ui;
    }

    /// <summary>A button labelled with its name by a Text child.</summary>
    static Button Button(Transform parent, string name, float x, float y, params UnityAction[] onClick)
    {
        Transform ui = Ui(name, parent, x, y);
        Button button = ui.gameObject.AddComponent<Button>();
        // The label has the button's name and position, so Click finds the button by either.
        Ui("Text", ui, x, y).gameObject.AddComponent<Text>().text = name;
        // Listeners are added in the order given.
        foreach (UnityAction call in onClick) button.onClick.AddListener(call);
        return button;
    }
}
