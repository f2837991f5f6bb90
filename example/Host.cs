// The example host: it does the part of Unity and of the game's scene files, which are not in this project.
// It builds the scenes' objects with their fields set, runs the frames on the stand-in in stubs/, takes input
// lines and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// The order matters: BuildDesktop takes the terminal, error and txt windows by child index 0,
    /// 2 and 3, and the taskbar sprites are made in this same order, so reordering or inserting a
    /// name breaks those lookups.
    /// </summary>
    static readonly string[] windowNames = { "Terminal", "MiniGame", "ErrorWindow", "Txt" };
    /// <summary>
    /// Float properties of the road and parallax materials that Values prints, in this order, on
    /// the "road:" and "parallax:" lines.
    /// </summary>
    static readonly string[] roadValues = { "_VerticalTotalPosition", "_VerticalPosition", "_VerticalSpeed", "_HorizontalPosition", "_HorizontalSpeed" };

    public static void Main()
    {
        Start();
        Console.WriteLine(Screen());
        string line;
        // Each input line is echoed with "> " and followed by a fresh screen, and the loop ends on
        // a quit request or at end of input.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Run(line);
            Console.WriteLine(Screen());
        }
    }

    // registers the scene builders and loads scene 0
    public static void Start()
    {
        SceneManager.Register(0, BuildDesktop);
        SceneManager.Register(1, BuildMiniGame);
        SceneManager.LoadScene(0);
        // Two frames run before the first screen is printed, so the freshly loaded desktop has
        // already been through the player loop.
        Frames(2);
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            PlayerLoop.Frame();
            // Pressed keys are cleared after every frame, so a press counts for one frame only,
            // while held keys stay until Run clears them.
            Input.pressed.Clear();
        }
    }

    // one input line: typed into the terminal with Return, or :click NAME, :key up|down, :hold KEYS... N
    public static void Run(string line)
    {
        // Splitting on single spaces means two spaces in a row yield an empty word; for ":hold w d
        // 30" the held keys are "w" and "d" and the frame count is 30.
        string[] words = line.Split(' ');
        if (words[0] == ":hold")
        {
            Input.held.UnionWith(words.Skip(1).SkipLast(1));
            // The last word must parse as an integer, so ":hold" alone or a non-numeric count
            // throws before any frame runs.
            Frames(int.Parse(words[^1]));
            Input.held.Clear();
            // Returning here skips the twelve-frame wait below, so a hold runs exactly the frames
            // it names.
            return;
        }
        if (words[0] == ":click")
            Find<Button>(line.Substring(":click ".Length))?.onClick.Invoke();
        else if (words[0] == ":key")
            Input.pressed.Add(words[1] == "up" ? KeyCode.UpArrow : KeyCode.DownArrow);
        else if (Find<TerminalManager>() is TerminalManager terminal)
        {
            terminal.terminalInput.text = line;
            Input.pressed.Add(KeyCode.Return);
        }
        else
            Console.WriteLine("There is no terminal in this scene");
        // long enough for a taskbar refresh and a scene load, then until the terminal has typed its answer
        Frames(12);
        // Find runs again on every pass because the frames may have loaded another scene, and
        // without a terminal the wait ends at once.
        while (Find<TerminalManager>() is TerminalManager typing && PlayerLoop.Running(typing))
            Frames(1);
    }

    /// <summary>
    /// With no name the first component found wins; otherwise it matches the component's object
    /// name, and the result is null when nothing matches.
    /// </summary>
    public static T Find<T>(string name = null) where T : Component =>
        UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => name == null || c.name == name);

    /// <summary>
    /// A null parent leaves the object at the root, and the component types go straight to the
    /// GameObject constructor.
    /// </summary>
    static GameObject Make(string name, GameObject parent, params Type[] components)
    {
        var go = new GameObject(name, components);
        if (parent != null)
            go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>
    /// Every widget made here gets a RectTransform next to its T, and the T is returned so fields
    /// can be set inline.
    /// </summary>
    static T Add<T>(string name, GameObject parent) where T : Component =>
        Make(name, parent, typeof(RectTransform), typeof(T)).GetComponent<T>();

    /// <summary>
    /// Builder for scene 0, registered in Start, which makes the prefabs, the desktop grid, the
    /// window set, the terminal, the taskbar, the clock and the shutdown button.
    /// </summary>
    static void BuildDesktop()
    {
        // prefabs are assets: they wait under an inactive object and only their copies run
        GameObject prefabs = Make("Prefabs", null);
        prefabs.SetActive(false);
        GameObject directoryLine = Make("DirectoryLine", prefabs, typeof(RectTransform));
        Add<Text>("Directory", directoryLine);
        Add<Text>("Command", directoryLine);
        GameObject responseLine = Make("ResponseLine", prefabs, typeof(RectTransform));
        responseLine.GetComponent<RectTransform>().sizeDelta = new Vector2(800f, 20f);
        Add<Text>("Response", responseLine);
        GameObject icon = Make("Icon", prefabs, typeof(RectTransform), typeof(Button));
        Add<TextMeshProUGUI>("Label", icon);
        GameObject task = Make("Task", prefabs, typeof(RectTransform), typeof(Button));
        Add<Image>("Icon", task);

        Manager manager = Make("Manager", null).AddComponent<Manager>();
        manager.cursorSprite = new Texture2D(32, 32) { name = "cursor" };
        GameObject canvas = Make("Canvas", null, typeof(RectTransform), typeof(Canvas));
        GridManagement grid = Make("Desktop", canvas, typeof(RectTransform)).AddComponent<GridManagement>();
        grid.icon = icon;
        GameObject windows = Make("OpenWindows", canvas, typeof(RectTransform));
        foreach (string name in windowNames)
            Make(name, windows, typeof(RectTransform)).SetActive(name == "Terminal");
        manager.errorWindow = windows.transform.GetChild(2).gameObject;
        manager.txtWindow = windows.transform.GetChild(3).gameObject;
        // Windows reads the first TextMeshProUGUI under Txt, which is this one, to print the txt
        // window's contents.
        Add<TextMeshProUGUI>("Text", Make("Content", manager.txtWindow, typeof(RectTransform)));

        GameObject terminalWindow = windows.transform.GetChild(0).gameObject;
        TerminalManager terminal = terminalWindow.AddComponent<TerminalManager>();
        terminal.directoryLine = directoryLine;
        terminal.responseLine = responseLine;
        // The input field sits directly under the terminal window; Run writes each typed line into
        // its text.
        terminal.terminalInput = Add<InputField>("InputField", terminalWindow);
        terminal.scroller = Add<ScrollRect>("Scroll", terminalWindow);
        terminal.msgList = Make("MsgList", terminal.scroller.gameObject, typeof(RectTransform));
        terminal.userInputLine = Make("UserInputLine", terminal.msgList, typeof(RectTransform));
        // The prompt is the first Text under the user input line; TerminalLines prints it followed
        // by the current input text.
        Add<Text>("Prompt", terminal.userInputLine).text = "C:\\root>";
        terminal.gm = grid;

        MultiTaskManager taskbar = Make("Taskbar", canvas, typeof(RectTransform)).AddComponent<MultiTaskManager>();
        taskbar.prefab_task = task;
        // One sprite per window name, each named after its window; Tasks prints a task icon's
        // sprite by this name.
        taskbar.icons = windowNames.Select(name => new Sprite { name = name }).ToList();
        taskbar.open_windows = windows;
        // Tasks appends ", material taskbar" to any task whose icon image carries this material.
        taskbar.material = new Material("taskbar");
        Add<TextMeshProUGUI>("Clock", canvas).gameObject.AddComponent<Clock>();
        // the scene's persistent listener
        Add<Button>("Shutdown", canvas).onClick.AddListener(manager.shutDown);
    }

    /// <summary>
    /// Builder for scene 1, which makes the player, the parallax and ground layers, three route
    /// followers and the camera.
    /// </summary>
    static void BuildMiniGame()
    {
        // The layer list is replaced each time this scene is built, so repeated loads do not add
        // to it.
        SortingLayer.layers = new[] { "Default", "Background", "Ground", "Player" }.Select(name => new SortingLayer { name = name }).ToArray();
        // A single material instance is shared by the player, ground and followers, so all of them
        // read and write the same floats that the "road:" line prints.
        var road = new Material("road");
        GameObject player = Make("Player", null, typeof(Animator));
        PlayerMovement2 movement = player.AddComponent<PlayerMovement2>();
        movement.velocita = new Vector2(0.005f, 0.005f);
        movement.m = road;
        TakeDataFromMainMaterial parallax = Make("Parallax", null, typeof(SpriteRenderer)).AddComponent<TakeDataFromMainMaterial>();
        parallax.main = road;
        parallax.second = new Material("parallax");
        parallax.smooth = 0.5f;
        GroundControl ground = Make("Ground", null, typeof(SpriteRenderer)).AddComponent<GroundControl>();
        ground.sortingLayer = "Ground";
        ground.idLayer = 1;
        ground.m = road;

        GameObject route = Make("Route", null);
        // Four points under one Route object, in this order, are the route every follower gets.
        foreach (Vector3 point in new[] { new Vector3(0f, 0f, 0f), new Vector3(-1f, -1f, 0f), new Vector3(-3f, -2f, 0f), new Vector3(-4f, -5f, 0f) })
            Make("Point", route).transform.localPosition = point;
        // routes is a private serialized field: set as Unity's deserializer does
        FieldInfo routes = typeof(BezierFollow).GetField("routes", BindingFlags.Instance | BindingFlags.NonPublic);
        float speed = 1f;
        // One follower per renderer kind, named e.g. "MeshRendererObject", with speeds 1, 1.5 and
        // 2 in this order.
        foreach (Type look in new[] { typeof(MeshRenderer), typeof(SpriteRenderer), typeof(Image) })
        {
            BezierFollow follow = Make(look.Name + "Object", null, typeof(RectTransform), look).AddComponent<BezierFollow>();
            follow.speed = speed;
            speed += 0.5f;
            follow.m = road;
            // Each follower gets a one-element array holding the same shared route transform.
            routes.SetValue(follow, new[] { route.transform });
        }

        CameraFollow camera = Make("Camera", null).AddComponent<CameraFollow>();
        camera.target = player.transform;
        camera.offset = new Vector3(0f, 1f, -10f);
    }

    // the terminal's lines, its prompt line last
    public static List<string> TerminalLines()
    {
        // Find returns null without a terminal, so this throws; Screen checks for a terminal
        // before calling it.
        TerminalManager terminal = Find<TerminalManager>();
        // The prompt row shows its first Text plus the input text, and every other row joins all
        // its Texts with spaces, e.g. a directory line gives "Directory-text Command-text".
        return terminal.msgList.transform.children().Select(line => line.gameObject == terminal.userInputLine
            ? line.GetComponentsInChildren<Text>()[0].text + " " + terminal.terminalInput.text
            : string.Join(" ", line.GetComponentsInChildren<Text>().Select(t => t.text))).ToList();
    }

    public static List<string> Icons() => Find<GridManagement>().transform.children().Select(t => t.name).ToList();

    public static List<string> Tasks() => Find<MultiTaskManager>().transform.children().Select(task =>
    {
        // Each task's first child must be an Image with a sprite set, or the name lookup throws.
        Image image = task.GetChild(0).GetComponent<Image>();
        return task.name + " [" + image.sprite.name + (image.material != null ? ", material " + image.material.name : "") + "]";
    }).ToList();

    // the open windows, topmost last
    public static List<string> Windows() => Find<MultiTaskManager>().open_windows.transform.children()
        .Where(w => w.gameObject.activeSelf)
        .Select(w => w.name + (w.name == "Txt" ? ": \"" + w.GetComponentsInChildren<TextMeshProUGUI>()[0].text + "\"" : ""))
        .ToList();

    /// <summary>
    /// Yields children by index, from first sibling to last.
    /// </summary>
    static IEnumerable<Transform> children(this Transform transform) => Enumerable.Range(0, transform.childCount).Select(transform.GetChild);

    static string Values(Material m) =>
        string.Join(" ", roadValues.Select(name => name + "=" + m.GetFloat(name).ToString("0.#####", CultureInfo.InvariantCulture)));

    public static string Screen()
    {
        var screen = new StringBuilder("== scene " + SceneManager.GetActiveScene().buildIndex + " ==\n");
        // The desktop block appears only when a terminal exists, and the game block only when a
        // player exists, so each scene prints just its own part.
        if (Find<TerminalManager>() != null)
        {
            screen.AppendLine("Terminal:");
            // Multi-line terminal rows keep the two-space indent on each continuation line.
            TerminalLines().ForEach(line => screen.AppendLine("  " + line.Replace("\n", "\n  ")));
            screen.AppendLine("Desktop: " + string.Join(" | ", Icons()));
            screen.AppendLine("Taskbar: " + string.Join(" | ", Tasks()));
            screen.AppendLine("Windows (topmost last): " + string.Join(" | ", Windows()));
            screen.AppendLine("Clock: " + Find<Clock>().timeText.text);
        }
        if (Find<PlayerMovement2>() is PlayerMovement2 player)
        {
            Animator animator = player.GetComponent<Animator>();
            screen.AppendLine("road: " + Values(player.m));
            screen.AppendLine("parallax: " + Values(Find<TakeDataFromMainMaterial>().second));
            screen.AppendLine("player: " + string.Join(" ", new[] { "MoveY", "LastMoveY", "MoveX", "LastMoveX", "Velocita" }
                .Select(name => name + "=" + animator.GetFloat(name).ToString(CultureInfo.InvariantCulture))) + " PlayerMoving=" + animator.GetBool("PlayerMoving"));
            Renderer ground = Find<GroundControl>().GetComponent<Renderer>();
            screen.AppendLine("ground: layer " + ground.sortingLayerName + ", order " + ground.sortingOrder);
            foreach (BezierFollow follow in UnityEngine.Object.FindObjectsOfType<BezierFollow>())
                screen.AppendLine(follow.name + ": position " + follow.transform.position + " scale " + follow.transform.localScale
                    + (Shows(follow) ? " shown" : " hidden"));
            screen.AppendLine("camera: " + Find<CameraFollow>().transform.position);
        }
        return screen.ToString();
    }

    /// <summary>
    /// Uses the Renderer's enabled flag when there is one, else the Image's, so the Image follower
    /// is judged by its Image.
    /// </summary>
    public static bool Shows(Component c) => c.GetComponent<Renderer>()?.enabled ?? c.GetComponent<Image>().enabled;
}
