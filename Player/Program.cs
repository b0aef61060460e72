// The start: does the host's part, as the engine loading the game's scene would. It makes the scene's
// objects, points the gate address and the data folders at what it is given, and runs the engine loop
// in real time until Application.Quit. It also stands in for the device's screen and touch: between
// frames it reads typed lines (screen, click <path>, type <path> <text>, quit).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;

public static class Program
{
    const string usage = "usage: Player <gate url> [--data <Assets folder>] [--persistent <folder>]";

    public static int Main(string[] args)
    {
        string gateUrl = null;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--data" && i + 1 < args.Length) Application.dataPath = Path.GetFullPath(args[++i]);
            else if (args[i] == "--persistent" && i + 1 < args.Length) Application.persistentDataPath = Path.GetFullPath(args[++i]);
            else if (gateUrl == null && !args[i].StartsWith("--")) gateUrl = args[i];
            else { Console.Error.WriteLine(usage); return 2; }
        }
        if (gateUrl == null) { Console.Error.WriteLine(usage); return 2; }
        Directory.CreateDirectory(Application.persistentDataPath);

        Scene.Load(gateUrl);
        BlockingCollection<string> typed = new BlockingCollection<string>();
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) typed.Add(line);
        }) { IsBackground = true };
        reader.Start();
        Engine.Run(() =>
        {
            while (typed.TryTake(out string line)) Console.WriteLine(Device.Command(line));
        });
        return 0;
    }
}

/// <summary>The game's scene: the objects it holds and the components the scene gives them.</summary>
public static class Scene
{
    /// <summary>Makes the scene; the gate URL goes where the scene sets it, HJ_HTTP's own field.</summary>
    public static GameObject Load(string gateUrl)
    {
        AndroidJavaClass.Register(UCGameSdk.JavaClassName, typeof(UCGameSdk));
        new GameObject("LogoScene");
        new GameObject("GameLogo");
        new GameObject("CameraForFX").AddComponent<Camera>();

        GameObject main = new GameObject("Main");
        main.SetActive(false);
        HJ_HTTP http = main.AddComponent<HJ_HTTP>();
        http.m_HTTPIPs = new[] { gateUrl, gateUrl };
        main.AddComponent<Main>();
        main.AddComponent<Loader>();
        main.AddComponent<ClientServer>();
        main.AddComponent<Session>();
        main.AddComponent<BattleStart>();
        main.AddComponent<LocalTimer>();
        foreach (string name in new[] { "UICamera_L1", "UICamera_L2", "UICamera_L1+++", "UICamera_L1+(3D)" })
        {
            GameObject cameraObject = new GameObject(name);
            cameraObject.transform.parent = main.transform;
            cameraObject.AddComponent<Camera>();
            cameraObject.AddComponent<UICamera>();
        }
        main.SetActive(true);
        return main;
    }
}

/// <summary>The device's screen and touch, as plainly as the console can show and take them.</summary>
public static class Device
{
    /// <summary>Carries out one typed line and gives what to print.</summary>
    public static string Command(string line)
    {
        string[] parts = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return "";
        switch (parts[0])
        {
            case "screen":
                return Screen();
            case "click" when parts.Length >= 2:
                return Click(line.Trim().Substring(6).Trim()) ? "clicked" : "no active object at that path";
            case "type" when parts.Length == 3:
                return Type(parts[1], parts[2]) ? "typed" : "no active input or label at that path";
            case "quit":
                Application.Quit();
                return "quitting";
            default:
                return "commands: screen | click <object path> | type <object path> <text> | quit";
        }
    }

    /// <summary>The active objects, one a line with its path, with each label's text, sprite's name and
    /// input's text. The second and later of siblings of one name are "name[1]", "name[2]"...</summary>
    public static string Screen()
    {
        StringBuilder sb = new StringBuilder();
        foreach (KeyValuePair<string, GameObject> entry in Named(Roots()))
            Describe(entry.Value.transform, entry.Key, sb);
        return sb.ToString();
    }

    static IEnumerable<GameObject> Roots()
    {
        return GameObject.all.Where(go => go.transform.parent == null && go.activeInHierarchy).ToArray();
    }

    static IEnumerable<KeyValuePair<string, GameObject>> Named(IEnumerable<GameObject> objects)
    {
        Dictionary<string, int> seen = new Dictionary<string, int>();
        foreach (GameObject go in objects)
        {
            seen.TryGetValue(go.name, out int n);
            seen[go.name] = n + 1;
            yield return new KeyValuePair<string, GameObject>(n == 0 ? go.name : go.name + "[" + n + "]", go);
        }
    }

    static IEnumerable<GameObject> ActiveChildren(Transform t)
    {
        return t.Cast<Transform>().Where(c => c.gameObject.activeSelf).Select(c => c.gameObject).ToArray();
    }

    static void Describe(Transform t, string path, StringBuilder sb)
    {
        sb.Append(path);
        foreach (UILabel label in t.GetComponents<UILabel>()) sb.Append("  label: \"").Append(label.text.Replace("\n", "\\n")).Append('"');
        foreach (UISprite sprite in t.GetComponents<UISprite>()) sb.Append("  sprite: ").Append(sprite.spriteName);
        foreach (UIInput input in t.GetComponents<UIInput>()) sb.Append("  input: \"").Append(input.text).Append('"');
        sb.AppendLine();
        foreach (KeyValuePair<string, GameObject> entry in Named(ActiveChildren(t)))
            Describe(entry.Value.transform, path + "/" + entry.Key, sb);
    }

    /// <summary>The active object at a path as the screen prints it, or null.</summary>
    public static GameObject Find(string path)
    {
        IEnumerable<GameObject> candidates = Roots();
        GameObject found = null;
        foreach (string part in path.Split('/'))
        {
            found = Named(candidates).Where(e => e.Key == part).Select(e => e.Value).FirstOrDefault();
            if (found == null) return null;
            candidates = ActiveChildren(found.transform);
        }
        return found;
    }

    /// <summary>A tap: the touch is on the object, which gets OnPress down and up, then OnClick.</summary>
    public static bool Click(string path)
    {
        GameObject go = Find(path);
        if (go == null) return false;
        UICamera.currentTouch.current = go;
        UICamera.hoveredObject = go;
        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        return true;
    }

    /// <summary>Puts the text into the input at that path, as typing on the device would; where the
    /// prefab that joins an input to its label isn't here, into the label at that path that shows it.</summary>
    public static bool Type(string path, string text)
    {
        GameObject go = Find(path);
        if (go == null) return false;
        // GetComponents: a placeholder's GetComponent would make the component it is asked for.
        UIInput input = go.GetComponents<UIInput>().FirstOrDefault();
        UILabel label = go.GetComponents<UILabel>().FirstOrDefault();
        if (input != null) input.text = text;
        else if (label != null) label.text = text;
        return input != null || label != null;
    }
}
