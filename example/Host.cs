// The example host: starts the game the way Unity would (scene builders registered, the startup
// scene loaded, frames run) and carries out a person's commands: frames, click, touch, key, show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Host
{
    /// <summary>Registers the scenes and loads the startup scene, as the engine does at launch.</summary>
    public static void Start()
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Reset();
        Scenes.Register();
        Engine.LoadScene(Scenes.StartScene);
        Engine.RunFrames(2);
    }

    /// <summary>Carries out one command line and returns what it prints.</summary>
    public static string Run(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        switch (words[0])
        {
            case "frames":
                Engine.RunFrames(words.Length > 1 ? int.Parse(words[1]) : 1);
                return "";
            case "click":
                return Click(line.Trim().Substring(5).Trim());
            case "touch":
                TouchPhase phase;
                if (words.Length < 4 || !Enum.TryParse(words[1], true, out phase)) return "usage: touch began|moved|stationary|ended X Y";
                Input.SetTouch(phase, new Vector2(float.Parse(words[2]), float.Parse(words[3])));
                return "";
            case "key":
                if (words.Length > 1 && words[1] == "escape") { Input.PressKey(KeyCode.Escape); return ""; }
                return "usage: key escape";
            case "show":
                return Show();
            default:
                return "unknown command: " + words[0];
        }
    }

    static bool Clickable(UIButton b)
    {
        if (!b || !b.enabled || !b.gameObject.activeInHierarchy) return false;
        BoxCollider box = b.GetComponent<BoxCollider>();
        return box == null || box.enabled;
    }

    static IEnumerable<T> Active<T>() where T : Component
    {
        foreach (GameObject go in AllObjects())
            if (go.activeInHierarchy)
                foreach (T c in go.GetComponents<T>()) yield return c;
    }

    /// <summary>The UI tree, where the windows, buttons and labels are.</summary>
    static IEnumerable<GameObject> AllObjects()
    {
        List<GameObject> all = new List<GameObject>();
        GameObject root = GameObject.Find("UI Root");
        if (root != null) Collect(root.transform, all);
        return all;
    }

    static void Collect(Transform t, List<GameObject> all)
    {
        all.Add(t.gameObject);
        for (int i = 0; i < t.childCount; i++) Collect(t.GetChild(i), all);
    }

    /// <summary>A path names the button and, before it, any of its ancestors, such as
    /// GameWindow_Shop/BackBtn or Level_3/LevelBtn.</summary>
    static bool Matches(Transform t, string[] path)
    {
        if (t.name != path[path.Length - 1]) return false;
        int i = path.Length - 2;
        for (Transform p = t.parent; p != null && i >= 0; p = p.parent)
            if (p.name == path[i]) i--;
        return i < 0;
    }

    /// <summary>Clicks the active button of that name, as a tap on it would, and lets the frame
    /// that the tap takes run.</summary>
    public static string Click(string name)
    {
        string[] path = name.Split('/');
        foreach (UIButton b in Active<UIButton>())
        {
            if (!Matches(b.transform, path)) continue;
            if (!Clickable(b)) return "not clickable: " + name;
            EventDelegate.Execute(b.onClick);
            Engine.RunFrames(1);
            return "";
        }
        return "no active button: " + name;
    }

    static string WindowPath(Transform t)
    {
        string path = t.name;
        for (Transform p = t.parent; p != null && p.parent != null; p = p.parent)
        {
            path = p.name + "/" + path;
            if (p.name.StartsWith("GameWindow_")) break;
        }
        return path;
    }

    /// <summary>Where the line from the game camera through the bow's sight meets the target's
    /// plane, from the bull's eye: what a person sees as the crosshair on the board.</summary>
    public static Vector2? Aim()
    {
        Camera cam = Camera.main;
        GameObject sight = GameObject.Find("sign"), ball = GameObject.Find("CenterBall");
        if (cam == null || sight == null || ball == null) return null;
        Vector3 from = cam.transform.position, dir = sight.transform.position - from, centre = ball.transform.position;
        if (dir.z <= 0) return null;
        Vector3 hit = from + dir * ((centre.z - from.z) / dir.z);
        return new Vector2(hit.x - centre.x, hit.y - centre.y);
    }

    /// <summary>The active scene, the active windows, the buttons one can click, the aim and the
    /// text of every active label, so a person can read the screen.</summary>
    public static string Show()
    {
        StringBuilder sb = new StringBuilder();
        sb.AppendLine("scene: " + SceneManager.GetActiveScene().name);
        List<string> windows = new List<string>();
        foreach (GameObject go in AllObjects())
            if (go.activeInHierarchy && go.name.StartsWith("GameWindow_")) windows.Add(go.name);
        sb.AppendLine("windows: " + string.Join(", ", windows));
        SortedDictionary<string, int> buttons = new SortedDictionary<string, int>();
        foreach (UIButton b in Active<UIButton>())
            if (Clickable(b)) { int n; buttons.TryGetValue(b.name, out n); buttons[b.name] = n + 1; }
        List<string> names = new List<string>();
        foreach (KeyValuePair<string, int> kv in buttons) names.Add(kv.Value > 1 ? kv.Key + " x" + kv.Value : kv.Key);
        sb.AppendLine("buttons: " + string.Join(", ", names));
        Vector2? aim = Aim();
        if (aim.HasValue)
            sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "aim: {0:0.000} right, {1:0.000} up of the bull's eye",
                aim.Value.x, aim.Value.y));
        foreach (UILabel label in Active<UILabel>())
        {
            UIButton owner = label.transform.parent != null ? label.transform.parent.GetComponent<UIButton>() : null;
            string state = owner != null && !Clickable(owner) ? " (locked)" : "";
            sb.AppendLine(WindowPath(label.transform) + ": " + label.text + state);
        }
        return sb.ToString();
    }
}
