// The start: a console program that does the engine's part and no more. It builds a scene's root
// objects from views in Resources/, runs the frame loop in real time and delivers what a touch
// screen gives the player as typed commands on standard input, one a line:
//   click <path>               press and release a button or object
//   drag <path> <targetPath>   press an object, move the pointer over the target, release
//   wait <seconds>             let time pass
//   network on|off             the device's network switch (airplane mode)
//   show                       the active objects' paths, visible text, sprites and buttons
//   quit
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Engine scenes are not written: a scene is the root objects built from these views.
/// </summary>
public static class Scenes
{
    static readonly Dictionary<string, string[]> Views = new Dictionary<string, string[]> {
        { "Start", new[] { "Scenes/UIController", "Scenes/GameStart" } },
        { "Home", new[] { "Scenes/MainCamera", "Scenes/Home" } },
        { "Level", new[] { "Scenes/MainCamera", "Scenes/Level" } },
    };

    static void Build(string scene)
    {
        string[] paths;
        if (!Views.TryGetValue(scene, out paths)) throw new ArgumentException("no scene named " + scene);
        foreach (string path in paths) {
            GameObject view = Resources.Load<GameObject>(path);
            if (view == null) throw new ArgumentException("no view " + path);
            GameObject root = (GameObject)UnityEngine.Object.Instantiate(view);
            root.name = view.name;
        }
    }

    /// <summary>
    /// Lets the engine build scenes from the views and loads the first one.
    /// </summary>
    public static void Boot()
    {
        EngineLoop.SceneBuilder = Build;
        EngineLoop.LoadScene("Start");
    }
}

/// <summary>
/// The typed commands; the start command and the tests run them through Run.
/// </summary>
public static class HostCommands
{
    const float Frame = 1f / 30f;

    /// <summary>
    /// How "wait" lets time pass: the loop runs ahead at once unless the host sets a real-time wait.
    /// </summary>
    public static Action<float> Wait = seconds => EngineLoop.Run(seconds, Frame);

    public static string Run(string line)
    {
        string[] words = (line ?? "").Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        try {
            switch (words[0]) {
            case "click":
                return words.Length == 2 ? Click(words[1]) : "usage: click <path>";
            case "drag":
                return words.Length == 3 ? Drag(words[1], words[2]) : "usage: drag <path> <targetPath>";
            case "wait":
                float seconds;
                if (words.Length != 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) || seconds < 0)
                    return "usage: wait <seconds>";
                Wait(seconds);
                return "waited " + words[1] + " s";
            case "network":
                if (words.Length != 2 || (words[1] != "on" && words[1] != "off")) return "usage: network on|off";
                Application.internetReachability = words[1] == "on" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
                return "network " + words[1];
            case "show":
                return Show();
            case "quit":
                return "bye";
            default:
                return "unknown command: " + words[0] + " (click, drag, wait, network, show, quit)";
            }
        } catch (Exception e) {
            return "error: " + e;
        }
    }

    /// <summary>
    /// The active object at a path of names from a scene root, e.g. "UICamera(Clone)/Canvas/Start".
    /// </summary>
    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        foreach (Transform root in Roots()) {
            if (root.name != names[0]) continue;
            Transform t = root;
            for (int i = 1; i < names.Length && t != null; i++) t = t.Find(names[i]);
            if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
        }
        return null;
    }

    static IEnumerable<Transform> Roots()
    {
        return UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).ToList();
    }

    static bool Interactable(Button button)
    {
        return button.enabled && button.interactable;
    }

    /// <summary>
    /// Press and release on the object: its pointer handlers (a button's click among them), or the mouse
    /// messages when it has none.
    /// </summary>
    static string Click(string path)
    {
        GameObject go = Find(path);
        if (go == null) return "no active object at " + path;
        Button button = go.GetComponent<Button>();
        if (button != null && !Interactable(button)) return "button not interactable: " + path;
        MonoBehaviour[] own = go.GetComponents<MonoBehaviour>();
        if (!own.Any(b => b is IPointerDownHandler || b is IPointerUpHandler || b is IPointerClickHandler)) {
            EngineLoop.SendMessage(go, "OnMouseDown");
            EngineLoop.SendMessage(go, "OnMouseUp");
            EngineLoop.SendMessage(go, "OnMouseUpAsButton");
            return "touched " + path;
        }
        foreach (IPointerDownHandler h in own.OfType<IPointerDownHandler>()) h.OnPointerDown(new PointerEventData());
        foreach (IPointerUpHandler h in own.OfType<IPointerUpHandler>()) h.OnPointerUp(new PointerEventData());
        foreach (IPointerClickHandler h in own.OfType<IPointerClickHandler>()) h.OnPointerClick(new PointerEventData());
        return "clicked " + path;
    }

    /// <summary>
    /// Press on the object, hold the pointer over the target for a few frames, release there.
    /// </summary>
    static string Drag(string path, string targetPath)
    {
        GameObject go = Find(path);
        if (go == null) return "no active object at " + path;
        GameObject target = Find(targetPath);
        if (target == null) return "no active object at " + targetPath;
        Camera camera = go.GetComponentInParent<Camera>();
        if (camera == null) camera = Camera.main;
        Input.mousePosition = ScreenPoint(camera, go);
        EngineLoop.SendMessage(go, "OnMouseDown");
        foreach (IPointerDownHandler h in go.GetComponents<IPointerDownHandler>()) h.OnPointerDown(new PointerEventData());
        Input.mousePosition = ScreenPoint(camera, target);
        for (int i = 0; i < 6; i++) {
            EngineLoop.Tick(Frame);
            if (go == null) break;
            EngineLoop.SendMessage(go, "OnMouseDrag");
            foreach (IDragHandler h in go.GetComponents<IDragHandler>()) h.OnDrag(new PointerEventData());
        }
        if (go == null) return "dragged " + path + " onto " + targetPath;
        EngineLoop.SendMessage(go, "OnMouseUp");
        foreach (IPointerUpHandler h in go.GetComponents<IPointerUpHandler>()) h.OnPointerUp(new PointerEventData());
        return "dragged " + path + " onto " + targetPath;
    }

    /// <summary>
    /// The screen point over an object (its collider's centre, else its position).
    /// </summary>
    static Vector3 ScreenPoint(Camera camera, GameObject go)
    {
        Collider2D collider = go.GetComponent<Collider2D>();
        Vector3 world = collider != null ? collider.bounds.center : go.transform.position;
        if (camera == null) return world;
        Vector3 screen = camera.WorldToScreenPoint(world);
        return new Vector3(screen.x, screen.y, 0);
    }

    static string Show()
    {
        StringBuilder sb = new StringBuilder();
        foreach (Transform root in Roots()) Describe(root, root.name, sb);
        return sb.ToString().TrimEnd();
    }

    /// <summary>
    /// One line per active root and per active object that shows text or a sprite, is a button or
    /// can be touched (has a collider).
    /// </summary>
    static void Describe(Transform t, string path, StringBuilder sb)
    {
        if (!t.gameObject.activeSelf) return;
        List<string> parts = new List<string>();
        Text text = t.GetComponent<Text>();
        if (text != null && text.enabled && !string.IsNullOrEmpty(text.text)) parts.Add("\"" + text.text + "\"");
        Image image = t.GetComponent<Image>();
        if (image != null && image.enabled && image.sprite != null) parts.Add("sprite " + image.sprite.name);
        SpriteRenderer sprite = t.GetComponent<SpriteRenderer>();
        if (sprite != null && sprite.enabled && sprite.sprite != null) parts.Add("sprite " + sprite.sprite.name);
        Button button = t.GetComponent<Button>();
        if (button != null) parts.Add(Interactable(button) ? "[button]" : "[button, not interactable]");
        if (t.parent == null || parts.Count > 0 || t.GetComponent<Collider2D>() != null)
            sb.AppendLine(path + (parts.Count > 0 ? "  " + string.Join("  ", parts) : ""));
        for (int i = 0; i < t.childCount; i++) {
            Transform child = t.GetChild(i);
            Describe(child, path + "/" + child.name, sb);
        }
    }
}

public static class Program
{
    static readonly Stopwatch clock = Stopwatch.StartNew();
    static double last;

    /// <summary>
    /// One frame with the real time since the last one (at most a third of a second, as Unity
    /// caps it).
    /// </summary>
    static void Frame()
    {
        double now = clock.Elapsed.TotalSeconds;
        float delta = (float)Math.Min(now - last, 1.0 / 3);
        last = now;
        try {
            EngineLoop.Tick(delta);
        } catch (Exception e) {
            Console.Error.WriteLine(e);
        }
    }

    public static void Main()
    {
        BlockingCollection<string> lines = new BlockingCollection<string>();
        Thread reader = new Thread(() => {
            string line;
            while ((line = Console.In.ReadLine()) != null) lines.Add(line);
            lines.CompleteAdding();
        });
        reader.IsBackground = true;
        reader.Start();
        if (!Console.IsInputRedirected) Console.Error.WriteLine("commands: click <path> | drag <path> <targetPath> | wait <seconds> | network on|off | show | quit");

        HostCommands.Wait = seconds => {
            double end = clock.Elapsed.TotalSeconds + seconds;
            while (clock.Elapsed.TotalSeconds < end) {
                Thread.Sleep(15);
                Frame();
            }
        };
        last = clock.Elapsed.TotalSeconds;
        Scenes.Boot();
        while (true) {
            Frame();
            string line;
            if (lines.TryTake(out line, 15)) {
                string answer = HostCommands.Run(line);
                if (answer.Length > 0) Console.WriteLine(answer);
                if (line.Trim() == "quit") return;
            } else if (lines.IsCompleted) {
                return;
            }
        }
    }
}
