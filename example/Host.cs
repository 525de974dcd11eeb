using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The engine's part: registers the four scenes, loads scene 0 and plays the commands click, drag,
/// key, wait and show, each as a player's action followed by the frames it takes.
/// </summary>
public static class Host
{
    public static void Start()
    {
        Engine.AddScene(0, "MainMenu", Scenes.MainMenu);
        Engine.AddScene(1, "CharacterSelection", Scenes.CharacterSelection);
        Engine.AddScene(2, "PartsSelection", Scenes.PartsSelection);
        Engine.AddScene(3, "CleaningScene", Scenes.CleaningScene);
        // Which ad each scene asks for: 1 an interstitial, 2 a cross-promo.
        int[] adTypes = { 1, 2, 1, 2, 1 };
        for (int n = 0; n < adTypes.Length; n++)
        {
            RemoteSettings.SetInt("Ad_scene_" + n, adTypes[n]);
        }
        Engine.LoadScene(0);
        Engine.Frame();
    }

    public static void Do(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        if (words[0] == "click" && words.Length >= 3) Click(words);
        else if (words[0] == "drag" && words.Length >= 4) Drag(words);
        else if (words[0] == "key" && words.Length == 2 && Enum.TryParse(words[1], out KeyCode key)) Engine.Frame(key);
        else if (words[0] == "wait" && words.Length == 2) Wait(Number(words[1]));
        else if (words[0] == "show" && words.Length == 2) Show(words[1]);
        else Console.WriteLine("[host] not a command: " + line);
    }

    /// <summary>What a scene button does: calls the method on the object, with the argument
    /// object, its component of the parameter's type, or the word itself for a string.</summary>
    static void Click(string[] words)
    {
        var target = Active(words[1]);
        if (target == null) return;
        object argument = null;
        if (words.Length > 3)
        {
            var parameter = target.GetComponents<MonoBehaviour>()
                .Select(s => s.GetType().GetMethod(words[2], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                .FirstOrDefault(m => m != null)?.GetParameters().FirstOrDefault()?.ParameterType;
            if (parameter == typeof(string)) argument = words[3];
            else if ((argument = Active(words[3])) == null) return;
            else if (typeof(Component).IsAssignableFrom(parameter)) argument = ((GameObject)argument).GetComponent(parameter);
        }
        target.SendMessage(words[2], argument);
        Engine.Frame();
    }

    /// <summary>Presses the mouse on the object, as Unity's hit test would, moves it to the world
    /// point, holds it there for the frames given with OnMouseDrag each frame, then lets go.</summary>
    static void Drag(string[] words)
    {
        var tool = Active(words[1]);
        if (tool == null) return;
        var box = tool.GetComponent<BoxCollider>();
        if (box == null || !box.enabled)
        {
            Console.WriteLine("[host] " + words[1] + " cannot be pressed");
            return;
        }
        Input.mousePosition = tool.transform.position;
        tool.SendMessage("OnMouseDown");
        Engine.Frame();
        Input.mousePosition = new Vector3(Number(words[2]), Number(words[3]));
        int frames = words.Length > 4 ? int.Parse(words[4]) : 1;
        for (int i = 0; i < frames; i++)
        {
            tool.SendMessage("OnMouseDrag");
            Engine.Frame();
        }
        tool.SendMessage("OnMouseUp");
        Engine.Frame();
    }

    static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Engine.FrameTime) && !Engine.quit; i++)
        {
            Engine.Frame();
        }
    }

    /// <summary>The object of that name, active or not, preferring an active one.</summary>
    public static GameObject Named(string name) => Engine.Objects.Where(g => g.name == name).OrderBy(g => !g.activeInHierarchy).FirstOrDefault();

    /// <summary>Prints the object, active or not, and its children, a line each.</summary>
    static void Show(string name)
    {
        var target = Named(name);
        if (target == null) Console.WriteLine("[host] no object " + name);
        else Print(target.transform, "");
    }

    static void Print(Transform t, string indent)
    {
        var g = t.gameObject;
        string line = indent + g.name + (g.activeSelf ? " active" : " inactive") + " pos " + t.position + " scale " + t.localScale
            + " rot " + t.localEulerAngles.z.ToString("0.##", CultureInfo.InvariantCulture);
        var sprite = g.GetComponent<tk2dSprite>();
        if (sprite != null) line += " alpha " + sprite.color.a.ToString("0.###", CultureInfo.InvariantCulture);
        var enabled = g.GetComponents<Component>().Where(c => c is Behaviour b && b.enabled || c is Collider k && k.enabled).Select(c => c.GetType().Name);
        if (enabled.Any()) line += " enabled " + string.Join(",", enabled);
        Console.WriteLine(line);
        for (int i = 0; i < t.childCount; i++)
        {
            Print(t.GetChild(i), indent + "  ");
        }
    }

    static GameObject Active(string name)
    {
        var found = GameObject.Find(name);
        if (found == null) Console.WriteLine("[host] no active object " + name);
        return found;
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);
}
