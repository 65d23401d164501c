// The example host's commands: what a player and the physics would do, turned into calls on the
// engine stand-in. The tests drive the game through the same commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
    static readonly string[] ShownEndings = { "Panel", "Paned", "Btn", "Bg", "Screen", "Controls" };

    /// <summary>Forgets everything, registers the scenes and starts scene 0, which loads the menu.</summary>
    public static void Boot()
    {
        EngineHost.Reset();
        Scenes.Register();
        EngineHost.Start();
        InFrame("boot", () => { });
    }

    /// <summary>Runs one command line; a command that acts does so within one frame.</summary>
    public static void Run(string line)
    {
        // Splitting on spaces and dropping empty entries means extra spaces between words are
        // ignored, and a line of only spaces yields zero words.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # are skipped silently.
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        Action act;
        switch (words[0])
        {
            // A missing argument such as a bare "wait" makes words[1] throw
            // IndexOutOfRangeException, which Try catches and reports.
            case "wait": act = () => EngineHost.Run(Number(words[1])); break;
            case "show": act = Show; break;
            case "prefs": act = Prefs; break;
            case "gizmos": act = EngineHost.DrawGizmos; break;
            case "key": act = () => EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1])); break;
            case "gui": act = () => EngineHost.PressGuiButton(Rest(words, 1)); break;
            // The click value is every word from the fourth on, joined by single spaces, or null
            // when only object and method are given.
            case "click": InFrame(line, () => Click(Active(words[1]), words[2], words.Length > 3 ? Rest(words, 3) : null)); return;
            case "enter": InFrame(line, () => EngineHost.Trigger(Active(words[1]), Active(words[2]))); return;
            case "hit": InFrame(line, () => EngineHost.Collide(Active(words[1]), Active(words[2]))); return;
            case "move": InFrame(line, () => Active(words[1]).transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4]))); return;
            case "speed": InFrame(line, () => Speed(Active(words[1]), Number(words[2]))); return;
            case "app": InFrame(line, () => IAS_Manager.Instance.InstalledApps.Add(Rest(words, 1))); return;
            // An unknown command is reported and nothing runs, not even a frame.
            default: Console.WriteLine("unknown command: " + words[0]); return;
        }
        Try(line, act);
        // Key and gui presses act outside a frame, so an empty frame follows to let the game react
        // to the press, plus a first frame for any scene it loaded.
        if (words[0] == "key" || words[0] == "gui") InFrame(line, () => { });
    }

    /// <summary>Acts within a frame; a scene it loads also gets its first frame, as a player sees it.</summary>
    static void InFrame(string line, Action act)
    {
        // LoadCount is compared before and after the step; if it changed, the act loaded a scene,
        // and one more Step gives that scene its first frame.
        int loads = EngineHost.LoadCount;
        EngineHost.Step(() => Try(line, act));
        if (EngineHost.LoadCount != loads) EngineHost.Step();
    }

    /// <summary>
    /// Only these three exception types are caught: missing words, unparsable numbers, and unknown
    /// object names or key names. Any other exception passes through to the caller.
    /// </summary>
    static void Try(string line, Action act)
    {
        try
        {
            act();
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            Console.WriteLine("cannot run '" + line.Trim() + "': " + e.Message);
        }
    }

    /// <summary>A UI button: the value is parsed as int, float, bool or else kept as text.</summary>
    static void Click(GameObject target, string method, string value)
    {
        int whole;
        float real;
        bool flag;
        // Order matters: int is tried before float, so "3" arrives as an int, "2.5" as a float,
        // "true" as a bool, and "Level" as a string.
        if (value == null) target.SendMessage(method);
        else if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out whole)) target.SendMessage(method, whole);
        else if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out real)) target.SendMessage(method, real);
        else if (bool.TryParse(value, out flag)) target.SendMessage(method, flag);
        else target.SendMessage(method, value);
    }

    static void Speed(GameObject vehicle, float metresPerSecond)
    {
        // Degrees become radians, and the velocity is set along the heading. For example, yaw 90
        // and 10 gives a velocity of about (10, 0, 0), which VehicleController.speed reads back as
        // 10. A negative value drives backwards, and any vertical velocity is cleared.
        double yaw = vehicle.transform.eulerAngles.y * Math.PI / 180.0;
        vehicle.GetComponent<Rigidbody>().velocity =
            new Vector3((float)Math.Sin(yaw) * metresPerSecond, 0f, (float)Math.Cos(yaw) * metresPerSecond);
    }

    static void Show()
    {
        Console.WriteLine("scene " + EngineHost.SceneName);
        // Only objects active in the hierarchy are listed, so children of an inactive panel are
        // left out.
        GameObject[] active = EngineHost.Objects.Where(go => go.activeInHierarchy).ToArray();
        foreach (GameObject go in active)
        {
            Text text = go.GetComponent<Text>();
            if (text && text.enabled) Console.WriteLine("  " + go.name + ": \"" + text.text + "\" " + text.color);
            RawImage image = go.GetComponent<RawImage>();
            // An image line is printed only when a texture is assigned.
            if (image && image.enabled && image.texture) Console.WriteLine("  " + go.name + ": image " + image.texture.name);
            GUIText guiText = go.GetComponent<GUIText>();
            if (guiText && guiText.enabled) Console.WriteLine("  " + go.name + ": \"" + guiText.text + "\"");
        }
        // Names ending in a ShownEndings suffix are listed, with their local position when it is
        // not the origin.
        Console.WriteLine("  shown: " + string.Join(", ", active.Where(go => ShownEndings.Any(go.name.EndsWith))
            .Select(go => go.name + (go.transform.localPosition.magnitude > 0 ? " at " + go.transform.localPosition : ""))));
        Console.WriteLine("  timeScale " + Time.timeScale.ToString(CultureInfo.InvariantCulture));
    }

    static void Prefs()
    {
        foreach (var pref in EngineHost.Prefs) Console.WriteLine("  " + pref.Key + " = " + pref.Value);
        if (EngineHost.Prefs.Count == 0) Console.WriteLine("  (none set)");
    }

    static GameObject Active(string name)
    {
        GameObject go = GameObject.Find(name);
        // GameObject.Find returns only active objects, so an inactive object counts as missing.
        // ArgumentException lets Try report it instead of crashing.
        if (!go) throw new ArgumentException("no active object named " + name);
        return go;
    }

    /// <summary>
    /// The invariant culture makes "2.5" parse on any machine; "2,5" fails with a FormatException.
    /// </summary>
    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    static string Rest(string[] words, int from) { return string.Join(" ", words.Skip(from)); }
}
