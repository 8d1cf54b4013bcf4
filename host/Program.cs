// The start: a console program that does the engine's part and no more. It builds a scene's root
// objects from views in Resources/, runs the frame loop in real time and delivers what a touch
// screen gives the player as typed commands on standard input, one a line:
//   click <path>               press and release a button or object
//   drag <path> <targetPath>   press an object, keep the pointer over the target while it moves, release
//   press <path>               press an object and keep holding it (frames go on: wait and show work)
//   release                    let go of the object that is held
//   slide <path> <value>       move a slider to a value from 0 to 1 (its change event runs)
//   type <path> <text>         type the text into an input field (the rest of the line)
//   wait <seconds>             let time pass
//   network on|off             the device's network switch (airplane mode)
//   show                       the objects on the screen: paths, visible text, sprites, fills below 1,
//                              slider values, input text and buttons
//   quit
// A path is the names from a root down; "Name#2" is the second of the siblings called Name. Only what a
// player sees can be touched: an object scaled to zero or outside the screen is neither shown nor hit,
// and a touch on an object that an image lies over goes to what lies on top. What is under a view's
// "Canvas" (Unity's screen-space canvas) is placed in pixels from the screen's centre; anything else is
// seen through its camera.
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
            GameObject root = UnityEngine.Object.Instantiate(view);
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
            case "press":
                return words.Length == 2 ? Hold(words[1]) : "usage: press <path>";
            case "release":
                return words.Length == 1 ? Release() : "usage: release";
            case "slide":
                float value;
                if (words.Length != 3 || !float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                    return "usage: slide <path> <value>";
                return Slide(words[1], value);
            case "type":
                if (words.Length < 2) return "usage: type <path> <text>";
                string rest = line.TrimStart().Substring(words[0].Length).TrimStart();
                return Type(words[1], rest.Substring(words[1].Length).Trim());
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
                return "unknown command: " + words[0] + " (click, drag, press, release, slide, type, wait, network, show, quit)";
            }
        } catch (Exception e) {
            return "error: " + e;
        }
    }

    /// <summary>
    /// The active object at a path of names from a scene root, e.g. "UICamera(Clone)/Canvas/Start";
    /// "Name#2" is the second child called Name.
    /// </summary>
    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        foreach (Transform root in Roots()) {
            if (root.name != names[0]) continue;
            Transform t = root;
            for (int i = 1; i < names.Length && t != null; i++) t = Child(t, names[i]);
            if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
        }
        return null;
    }

    static Transform Child(Transform parent, string name)
    {
        int n = 1;
        int mark = name.LastIndexOf('#');
        if (mark > 0 && int.TryParse(name.Substring(mark + 1), NumberStyles.None, CultureInfo.InvariantCulture, out n) && n > 0)
            name = name.Substring(0, mark);
        else
            n = 1;
        for (int i = 0; i < parent.childCount; i++)
            if (parent.GetChild(i).name == name && --n == 0) return parent.GetChild(i);
        return null;
    }

    /// <summary>
    /// A child's name in a path: the second and later children of the same name get "#2", "#3"...
    /// </summary>
    static string PathName(Transform child)
    {
        int n = 1;
        for (int i = 0; child.parent.GetChild(i) != child; i++)
            if (child.parent.GetChild(i).name == child.name) n++;
        return n == 1 ? child.name : child.name + "#" + n;
    }

    static string PathOf(Transform t)
    {
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + PathName(t);
    }

    static IEnumerable<Transform> Roots()
    {
        return UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).ToList();
    }

    static bool Interactable(Selectable control)
    {
        return control.enabled && control.interactable;
    }

    /// <summary>
    /// Where the object lies on the screen, in pixels from the bottom left, and the half size of its rect (a
    /// RectTransform's sizeDelta; none for others). Under a view's "Canvas" (Unity's screen-space canvas) a
    /// position is in pixels from the screen's centre; elsewhere the object (its collider's centre) is seen
    /// through the camera above it, else the main camera. False when no camera sees it.
    /// </summary>
    static bool Place(GameObject go, out Vector2 centre, out Vector2 half)
    {
        RectTransform rect = go.transform as RectTransform;
        Vector2 size = rect != null ? rect.sizeDelta : new Vector2(0, 0);
        Vector3 p = Vector3.zero, scale = Vector3.one;
        for (Transform t = go.transform; t != null; t = t.parent) {
            if (t.name == "Canvas") {
                centre = new Vector2(p.x + Screen.width * 0.5f, p.y + Screen.height * 0.5f);
                half = new Vector2(Math.Abs(size.x * scale.x) * 0.5f, Math.Abs(size.y * scale.y) * 0.5f);
                return true;
            }
            p = t.localPosition + t.localRotation * Vector3.Scale(t.localScale, p);
            scale = Vector3.Scale(t.localScale, scale);
        }
        Camera camera = go.GetComponentInParent<Camera>();
        if (camera == null) camera = Camera.main;
        if (camera == null) {
            centre = half = new Vector2(0, 0);
            return false;
        }
        Collider2D collider = go.GetComponent<Collider2D>();
        Vector3 world = collider != null ? collider.bounds.center : go.transform.position;
        Vector3 lossy = go.transform.lossyScale;
        Vector3 c = camera.WorldToScreenPoint(world);
        Vector3 corner = camera.WorldToScreenPoint(world + new Vector3(size.x * lossy.x, size.y * lossy.y, 0) * 0.5f);
        centre = new Vector2(c.x, c.y);
        half = new Vector2(Math.Abs(corner.x - c.x), Math.Abs(corner.y - c.y));
        return true;
    }

    /// <summary>
    /// On the screen: not scaled to zero and, where a camera sees it, inside the screen.
    /// </summary>
    static bool Visible(GameObject go)
    {
        Vector3 scale = go.transform.lossyScale;
        if (scale.x == 0 || scale.y == 0) return false;
        Vector2 centre, half;
        return !Place(go, out centre, out half)
            || centre.x >= 0 && centre.x <= Screen.width && centre.y >= 0 && centre.y <= Screen.height;
    }

    /// <summary>
    /// What lies on top of the object where it is touched: the last drawn (latest in the hierarchy) of the
    /// later siblings of the object and of its parents that shows an enabled image whose rect holds the
    /// object's point; null when nothing does.
    /// </summary>
    static GameObject Cover(GameObject go)
    {
        Vector2 point, half;
        if (!Place(go, out point, out half)) return null;
        GameObject top = null;
        for (Transform t = go.transform; t.parent != null; t = t.parent) {
            for (int i = t.parent.childCount - 1; t.parent.GetChild(i) != t; i--) {
                GameObject other = t.parent.GetChild(i).gameObject;
                Image image = other.GetComponent<Image>();
                Vector2 centre, size;
                if (other.activeInHierarchy && other.transform is RectTransform && image != null && image.enabled
                    && Visible(other) && Place(other, out centre, out size)
                    && Math.Abs(point.x - centre.x) <= size.x && Math.Abs(point.y - centre.y) <= size.y) {
                    top = other;
                    break;
                }
            }
        }
        return top;
    }

    /// <summary>
    /// Why a finger cannot touch the object, or null when it can.
    /// </summary>
    static string Untouchable(GameObject go, string path)
    {
        if (!Visible(go)) return "not on the screen: " + path;
        GameObject cover = Cover(go);
        return cover == null ? null : path + " lies under " + PathOf(cover.transform);
    }

    /// <summary>
    /// A touch on the object, or on what lies on top of it: it goes to the first object from there up that
    /// takes a touch.
    /// </summary>
    static string Click(string path)
    {
        GameObject go = Find(path);
        if (go == null) return "no active object at " + path;
        if (!Visible(go)) return "not on the screen: " + path;
        GameObject cover = Cover(go);
        if (cover == null) return Press(go, path);
        for (Transform t = cover.transform; t != null; t = t.parent)
            if (t.gameObject.GetComponents<MonoBehaviour>().Any(b => b is IPointerDownHandler || b is IPointerUpHandler || b is IPointerClickHandler))
                return Press(t.gameObject, PathOf(t)) + " (it lies over " + path + ")";
        return "touched " + PathOf(cover.transform) + ", which lies over " + path;
    }

    /// <summary>
    /// Press and release on the object: its pointer handlers (a button's click among them), or the mouse
    /// messages when it has none.
    /// </summary>
    static string Press(GameObject go, string path)
    {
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
    /// Press on the object, hold for a few frames with the pointer over the target wherever it moves (while
    /// it is on the screen), release there.
    /// </summary>
    static string Drag(string path, string targetPath)
    {
        GameObject go = Find(path);
        if (go == null) return "no active object at " + path;
        GameObject target = Find(targetPath);
        if (target == null) return "no active object at " + targetPath;
        string untouchable = Untouchable(go, path);
        if (untouchable != null) return untouchable;
        PointerDown(go);
        bool over = false;
        for (int i = 0; i < 6; i++) {
            EngineLoop.Tick(Frame);
            if (go == null) break;
            over = target != null && target.activeInHierarchy && Visible(target);
            if (over) Input.mousePosition = Aim(target);
            EngineLoop.SendMessage(go, "OnMouseDrag");
            foreach (IDragHandler h in go.GetComponents<IDragHandler>()) h.OnDrag(new PointerEventData());
        }
        string answer = over ? "dragged " + path + " onto " + targetPath : "dragged " + path + ", but " + targetPath + " is not on the screen";
        if (go == null) return answer;
        PointerUp(go);
        return answer;
    }

    /// <summary>
    /// The pointer goes down on the object, over it: the mouse message and its pointer-down handlers.
    /// </summary>
    static void PointerDown(GameObject go)
    {
        Input.mousePosition = Aim(go);
        EngineLoop.SendMessage(go, "OnMouseDown");
        foreach (IPointerDownHandler h in go.GetComponents<IPointerDownHandler>()) h.OnPointerDown(new PointerEventData());
    }

    /// <summary>
    /// The pointer comes up from the object: the mouse message and its pointer-up handlers.
    /// </summary>
    static void PointerUp(GameObject go)
    {
        EngineLoop.SendMessage(go, "OnMouseUp");
        foreach (IPointerUpHandler h in go.GetComponents<IPointerUpHandler>()) h.OnPointerUp(new PointerEventData());
    }

    static GameObject held;
    static string heldPath;

    /// <summary>
    /// Press on the object with the pointer over it and keep holding it until "release".
    /// </summary>
    static string Hold(string path)
    {
        if (held != null) return "already holding " + heldPath + "; release it first";
        GameObject go = Find(path);
        if (go == null) return "no active object at " + path;
        string untouchable = Untouchable(go, path);
        if (untouchable != null) return untouchable;
        held = go;
        heldPath = path;
        PointerDown(go);
        return "holding " + path;
    }

    /// <summary>
    /// Lets go of the held object.
    /// </summary>
    static string Release()
    {
        if (heldPath == null) return "nothing is held";
        GameObject go = held;
        string path = heldPath;
        held = null;
        heldPath = null;
        if (go == null) return "released " + path + ", which is gone";
        PointerUp(go);
        return "released " + path;
    }

    /// <summary>
    /// The screen point over an object.
    /// </summary>
    static Vector3 Aim(GameObject go)
    {
        Vector2 centre, half;
        return Place(go, out centre, out half) ? new Vector3(centre.x, centre.y, 0) : go.transform.position;
    }

    static string Slide(string path, float value)
    {
        GameObject go = Find(path);
        if (go == null) return "no active object at " + path;
        Slider slider = go.GetComponent<Slider>();
        if (slider == null) return "not a slider: " + path;
        string untouchable = Untouchable(go, path);
        if (untouchable != null) return untouchable;
        if (!Interactable(slider)) return "slider not interactable: " + path;
        slider.value = value;
        return "slid " + path + " to " + Number(slider.value);
    }

    static string Type(string path, string text)
    {
        GameObject go = Find(path);
        if (go == null) return "no active object at " + path;
        InputField field = go.GetComponent<InputField>();
        if (field == null) return "not an input field: " + path;
        string untouchable = Untouchable(go, path);
        if (untouchable != null) return untouchable;
        if (!Interactable(field)) return "input field not interactable: " + path;
        field.text = text;
        return "typed \"" + text + "\" into " + path;
    }

    static string Number(float value)
    {
        return value.ToString("0.##", CultureInfo.InvariantCulture);
    }

    static string Show()
    {
        StringBuilder sb = new StringBuilder();
        foreach (Transform root in Roots()) Describe(root, root.name, sb);
        return sb.ToString().TrimEnd();
    }

    /// <summary>
    /// One line per active root and per object on the screen, not under a cover, that shows text or a
    /// sprite, is a control or can be touched (has a collider).
    /// </summary>
    static void Describe(Transform t, string path, StringBuilder sb)
    {
        if (!t.gameObject.activeSelf) return;
        List<string> parts = new List<string>();
        Text text = t.GetComponent<Text>();
        if (text != null && text.enabled && !string.IsNullOrEmpty(text.text)) parts.Add("\"" + text.text + "\"");
        Image image = t.GetComponent<Image>();
        if (image != null && image.enabled && image.sprite != null) parts.Add("sprite " + image.sprite.name);
        if (image != null && image.enabled && image.fillAmount < 1f) parts.Add("fill " + Number(image.fillAmount));
        SpriteRenderer sprite = t.GetComponent<SpriteRenderer>();
        if (sprite != null && sprite.enabled && sprite.sprite != null) parts.Add("sprite " + sprite.sprite.name);
        Slider slider = t.GetComponent<Slider>();
        if (slider != null) parts.Add("slider " + Number(slider.value) + (Interactable(slider) ? "" : ", not interactable"));
        InputField field = t.GetComponent<InputField>();
        if (field != null) parts.Add("input \"" + field.text + "\"" + (Interactable(field) ? "" : ", not interactable"));
        Button button = t.GetComponent<Button>();
        if (button != null) parts.Add(Interactable(button) ? "[button]" : "[button, not interactable]");
        if (t.parent == null || (parts.Count > 0 || t.GetComponent<Collider2D>() != null) && Visible(t.gameObject) && Cover(t.gameObject) == null)
            sb.AppendLine(path + (parts.Count > 0 ? "  " + string.Join("  ", parts) : ""));
        for (int i = 0; i < t.childCount; i++) {
            Transform child = t.GetChild(i);
            Describe(child, path + "/" + PathName(child), sb);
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
        if (!Console.IsInputRedirected) Console.Error.WriteLine("commands: click <path> | drag <path> <targetPath> | slide <path> <value> | type <path> <text> | wait <seconds> | network on|off | show | quit");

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
