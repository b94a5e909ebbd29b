// The start: does the Unity player's part and no more. It sets the screen, the paths and the
// platform, builds the boot scene and registers the scene builders (Unity would read the scene
// files), runs the frame loop with a fixed step and takes a player's commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class GameHost
{
    public const float Step = 1f / 30;

    /// <summary>Boots the game and runs frames until the start screen is up.</summary>
    public static void Boot(string saveFolder, int? seed = null)
    {
        Screen.SetResolution(1280, 720, true);
        Application.platform = RuntimePlatform.Android;
        Application.streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        Directory.CreateDirectory(saveFolder);
        Application.persistentDataPath = Path.GetFullPath(saveFolder);
        if (seed.HasValue) UnityEngine.Random.InitState(seed.Value);

        Engine.RegisterScene("Start", () =>
        {
            MainCamera();
            new GameObject("Start").AddComponent<StartSceneUI>();
        });
        Engine.RegisterScene("Fight", () =>
        {
            MainCamera();
            var root = new GameObject("Fight");
            // Where the scene places the heroes and the enemies' spawn points.
            Place(root, "2D/Roles/LeftRole", -0.75f, -0.9f);
            Place(root, "2D/Roles/RightRole", 0.75f, -0.9f);
            Place(root, "2D/Enemy/Army/Left", -8, -0.9f);
            Place(root, "2D/Enemy/Army/Right", 8, -0.9f);
            Place(root, "2D/Enemy/AirForce/Left", -8, 1.6f);
            Place(root, "2D/Enemy/AirForce/Right", 8, 1.6f);
            root.AddComponent<Ready>();
            root.AddComponent<Fight>();
        });
        Engine.RegisterScene("End", () =>
        {
            MainCamera();
            new GameObject("End").AddComponent<EndSceneUI>();
        });
        // What the enemy prefabs held: the flyer is tagged AirForce, the runner has no bullet and strikes.
        Resources.Load<GameObject>(Def.ResourcePath.EnemyModel + "Flyer").tag = Def.Tag.AirForce;
        Resources.Load<GameObject>(Def.ResourcePath.EnemyModel + "Runner").GetComponent<EnemyModelDefine>().Bullet = null;

        var global = new GameObject("Global");
        // The VIP panel lists one row per child of this object.
        for (int i = 1; i <= 5; i++) global.transform.Find("Canvas/ShopPanel/Vip/VipItem/VipItem" + i);
        global.AddComponent<Global>();
        global.AddComponent<GameInitializer>();
        var sdk = new GameObject("SDKControl");
        sdk.transform.SetParent(global.transform, false);
        sdk.AddComponent<SDKControl>();
        MainCamera();

        for (int i = 0; i < 600 && StartSceneUI.Instance == null; i++) Engine.Frame(Step);
        Engine.Frame(Step);
    }

    static void MainCamera()
    {
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
    }

    static void Place(GameObject root, string path, float x, float y)
    {
        root.transform.Find(path).position = new Vector3(x, y, 0);
    }

    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Step); i++) Engine.Frame(Step);
    }

    /// <summary>The object at a path of names from a root; "name[2]" is the third child of that name.</summary>
    public static GameObject At(string path)
    {
        IEnumerable<Transform> candidates = Roots().Select(r => r.transform);
        Transform current = null;
        foreach (string part in path.Split('/'))
        {
            int index = 0;
            string name = part;
            int open = part.IndexOf('[');
            if (open > 0 && part.EndsWith("]"))
            {
                index = int.Parse(part.Substring(open + 1, part.Length - open - 2));
                name = part.Substring(0, open);
            }
            current = candidates.Where(t => t.name == name).Skip(index).FirstOrDefault();
            if (current == null) return null;
            candidates = current.children_;
        }
        return current?.gameObject;
    }

    static IEnumerable<GameObject> Roots() => UnityEngine.Scene.Roots.ToArray().Where(r => r.activeInHierarchy);

    /// <summary>Presses the button at that path, as a player can press only what is shown.</summary>
    public static string Click(string path)
    {
        GameObject go = At(path);
        if (go == null || !go.activeInHierarchy) return "no shown object at " + path;
        Button button = go.components_.OfType<Button>().FirstOrDefault();
        if (button == null || !button.enabled) return "nothing to press at " + path;
        Engine.Press(new Vector3(Screen.width / 2f, Screen.height / 2f, 0), true);
        button.onClick.Invoke();
        Engine.Frame(Step);
        return null;
    }

    /// <summary>A tap on the screen at pixel (x, y), origin bottom left.</summary>
    public static void Tap(float x, float y)
    {
        Engine.Press(new Vector3(x, y, 0), false);
        Engine.Frame(Step);
    }

    /// <summary>The active objects under a path with their texts, sprites and animator states.</summary>
    public static string Show(string path = null)
    {
        var text = new StringBuilder();
        if (path == null) foreach (GameObject root in Roots()) Describe(root, 0, text);
        else
        {
            GameObject go = At(path);
            if (go == null || !go.activeInHierarchy) return "no shown object at " + path + "\n";
            Describe(go, 0, text);
        }
        return text.ToString();
    }

    static void Describe(GameObject go, int depth, StringBuilder text)
    {
        text.Append(' ', depth * 2).Append(go.name);
        foreach (Component c in go.components_)
        {
            if (c is Text t && t.text != "") text.Append("  \"").Append(t.text).Append('"');
            if (c is Image i && i.sprite != null) text.Append("  sprite=").Append(i.sprite.name);
            if (c is Animator a && a.state_ != 0) text.Append("  anim=").Append(Animator.NameOf(a.state_));
            if (c is MonoBehaviour m && MonoBehaviour.FindMethod(m.GetType(), "OnMouseUpAsButton") != null && Camera.main != null)
            {
                Vector3 p = ScreenPoint(go.transform.position);
                text.Append("  tap=").Append(Math.Round(p.x)).Append(' ').Append(Math.Round(p.y));
            }
        }
        text.Append('\n');
        foreach (Transform child in go.transform.children_)
            if (child.gameObject.activeSelf) Describe(child.gameObject, depth + 1, text);
    }

    /// <summary>Where a world point shows on the screen, in pixels: what to tap to hit it.</summary>
    public static Vector3 ScreenPoint(Vector3 world)
    {
        Camera cam = Camera.main;
        float aspect = (float)Screen.width / Screen.height;
        Vector3 c = cam.transform.position;
        return new Vector3(((world.x - c.x) / (cam.orthographicSize * aspect) + 1) / 2 * Screen.width,
            ((world.y - c.y) / cam.orthographicSize + 1) / 2 * Screen.height, 0);
    }

    /// <summary>Runs one command line; false once the game has quit.</summary>
    public static bool Run(string line, TextWriter output)
    {
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return true;
        string rest = words.Length > 1 ? words[1].Trim() : null;
        string error = null;
        switch (words[0])
        {
            case "click":
                error = rest == null ? "click needs a path" : Click(rest);
                break;
            case "tap":
                string[] xy = (rest ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (xy.Length == 2 && float.TryParse(xy[0], out float x) && float.TryParse(xy[1], out float y)) Tap(x, y);
                else error = "tap needs x and y";
                break;
            case "key":
                if (rest == "escape") { Engine.PressKey(KeyCode.Escape); Engine.Frame(Step); }
                else error = "unknown key " + rest;
                break;
            case "wait":
                if (float.TryParse(rest, out float seconds)) Wait(seconds);
                else error = "wait needs seconds";
                break;
            case "show":
                output.Write(Show(rest));
                break;
            case "quit":
                Application.Quit();
                Engine.Frame(Step);
                break;
            default:
                error = "unknown command: " + line.Trim();
                break;
        }
        if (error != null) output.WriteLine(error);
        return !Engine.QuitRequested;
    }

    /// <summary>
    /// Host [--save folder] [--seed n] [script]: the save folder is also read from GAME_SAVE_DIR;
    /// commands come from the script file, else from standard input.
    /// </summary>
    public static int Main(string[] args)
    {
        string save = Environment.GetEnvironmentVariable("GAME_SAVE_DIR") ?? "save";
        int? seed = null;
        string script = null;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--save" && i + 1 < args.Length) save = args[++i];
            else if (args[i] == "--seed" && i + 1 < args.Length) seed = int.Parse(args[++i]);
            else script = args[i];
        }
        Boot(save, seed);
        TextReader input = script != null ? new StreamReader(script) : Console.In;
        string line;
        while ((line = input.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            if (!Run(line, Console.Out)) break;
        }
        return 0;
    }
}
