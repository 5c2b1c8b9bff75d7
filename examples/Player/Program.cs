// The start: does the Unity player's part. It points the stand-in engine at the Assets folder,
// creates the first scene's object carrying GameLauncher and runs frames. Commands come from
// standard input, one a line, as the user's touches and keys:
//   frames N | wait SECONDS | key KEYCODE | click | send OBJECTPATH METHOD [ARG...] | show [OBJECTPATH] | quit
// Options: --data DIR (where PlayerPrefs are kept); --editor (the editor's start, EditorLauncher).
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    static int Main(string[] args)
    {
        for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
            if (Directory.Exists(Path.Combine(d.FullName, "Assets", "StreamingAssets"))) { Host.DataPath = Path.Combine(d.FullName, "Assets"); break; }
        int data = Array.IndexOf(args, "--data");
        if (data >= 0 && data + 1 < args.Length) Host.PersistentDataPath = Path.GetFullPath(args[data + 1]);

        if (Array.IndexOf(args, "--editor") >= 0) new GameObject("EditorLauncher").AddComponent<EditorLauncher>();
        else new GameObject("GameLauncher").AddComponent<GameLauncher>();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            try
            {
                switch (words[0])
                {
                    case "frames": Host.Frames(int.Parse(words[1])); break;
                    case "wait": Host.Wait(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture)); break;
                    case "key": Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true)); Host.Frame(); break;
                    case "click": Input.Click(0); Host.Frames(2); break;
                    case "send": Send(words[1], words[2], words.Skip(3).ToArray()); break;
                    case "show": if (words.Length > 1) ShowObject(words[1]); else Show(); break;
                    case "quit": Host.Quit(); return 0;
                    default: Console.WriteLine("unknown command: " + words[0]); break;
                }
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                Console.WriteLine("bad command: " + line + " (" + e.Message + ")");
            }
        }
        Host.Quit();
        return 0;
    }

    /// <summary>Calls the method on the object's components, as a button or event wired to it would, or raises a component's event (e.g. a button's onClick).</summary>
    static void Send(string path, string method, string[] args)
    {
        GameObject target = GameObject.Find(path);
        if (target == null) { Console.WriteLine("no active object " + path); return; }
        foreach (Component c in target.GetComponents<Component>())
        {
            MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
            if (m == null) continue;
            object[] values = m.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
            try { m.Invoke(c, values); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return;
        }
        foreach (Component c in target.GetComponents<Component>())
        {
            // A button's or toggle's event (e.g. onClick): its listeners run, as a tap does.
            var unityEvent = c.GetType().GetField(method)?.GetValue(c) as UnityEngine.Events.UnityEvent;
            if (unityEvent == null) continue;
            unityEvent.Invoke();
            return;
        }
        Console.WriteLine("no receiver " + method + " on " + path);
    }

    static object Convert(string text, Type type)
    {
        if (type.IsEnum) return Enum.Parse(type, text, true);
        return System.Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>The screen: the UI root's active windows with their objects, texts and sprites, then the other objects of the scene.</summary>
    static void Show()
    {
        var text = new StringBuilder();
        GameObject root = GameObject.Find("UIRoot");
        if (root != null)
            foreach (Transform layer in root.transform)
                foreach (Transform window in layer)
                    if (window.gameObject.activeSelf) Describe(window, 0, text);
        string others = string.Join(", ", Host.Roots.Where(g => g.name != "UIRoot" && g.activeSelf).Select(g => g.name));
        text.Append("scene: ").Append(others);
        Console.WriteLine(text.ToString());
    }

    /// <summary>One object of the scene with its children, e.g. the board's pieces.</summary>
    static void ShowObject(string path)
    {
        GameObject target = GameObject.Find(path);
        if (target == null) { Console.WriteLine("no active object " + path); return; }
        var text = new StringBuilder();
        Describe(target.transform, 0, text);
        Console.Write(text.ToString());
    }

    static void Describe(Transform t, int depth, StringBuilder text)
    {
        text.Append(' ', depth * 2).Append(depth == 0 ? "[" + t.name + "]" : t.name);
        if (!t.gameObject.activeSelf) { text.AppendLine(" (inactive)"); return; }
        Text label = t.GetComponent<Text>();
        if (label != null) text.Append(" \"").Append(label.text).Append('"');
        Image image = t.GetComponent<Image>();
        if (image != null && image.sprite != null) text.Append(" sprite=").Append(image.sprite.name);
        if (image != null && image.fillAmount < 1f) text.Append(" fill=").Append(image.fillAmount.ToString("0.00"));
        Animator animator = t.GetComponent<Animator>();
        if (animator != null && animator.GetInteger("state") != 0) text.Append(" state=").Append(animator.GetInteger("state"));
        AudioSource audio = t.GetComponent<AudioSource>();
        if (audio != null)
        {
            text.Append(" clip=").Append(audio.clip != null ? audio.clip.name : "none").Append(audio.isPlaying ? " playing" : " stopped");
            if (audio.loop) text.Append(" loop");
            text.Append(" volume=").Append(audio.volume.ToString("0.00"));
            // The one-shot effects played since the last show.
            if (audio.oneShots.Count > 0) text.Append(" effects: ").Append(string.Join(", ", audio.oneShots.Select(c => c.name)));
            audio.oneShots.Clear();
        }
        if (t.GetComponent<SpriteRenderer>() != null) text.Append(" at ").Append(t.position.x.ToString("0.0")).Append(' ').Append(t.position.y.ToString("0.0"));
        text.AppendLine();
        foreach (Transform child in t) Describe(child, depth + 1, text);
    }
}
