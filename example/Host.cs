using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Pelnelin;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host: sets the project up as Unity would (settings, Resources, scenes), runs the player loop a
/// frame of 1/60 s at a time and plays the player's part through typed commands. The tests drive the
/// same host through Setup and Execute.
/// </summary>
public static class Host
{
    const int Seed = 7;
    const float MoveStep = 0.25f;

    static Vector2 finger;

    /// <summary>
    /// Starts from nothing: project settings, Resources, scenes, the save folder, a fixed random seed,
    /// then the first scene (Preload).
    /// </summary>
    public static void Setup(string saveFolder)
    {
        EngineHost.Reset();
        Build.ClearArt();
        Assets.Layers();
        if (!string.IsNullOrEmpty(saveFolder))
            Application.persistentDataPath = saveFolder;
        // A new run reads its save afresh.
        DalDataManager.Load();
        UnityEngine.Random.InitState(Seed);
        finger = Vector2.zero;

        Assets.Register();
        Popups.Register();
        Scenes.Register();
        EngineHost.LoadScene(Scenes.First);
    }

    /// <summary>
    /// Runs one command and returns what it prints (empty when it prints nothing). Commands that
    /// touch the mouse or keys also run the few frames the game needs to see them.
    /// </summary>
    public static string Execute(string command)
    {
        var words = command.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return "";
        try
        {
            switch (words[0])
            {
                case "wait":
                    Run(Number(words[1]));
                    return "";
                case "click":
                    return Click(words[1]);
                case "press":
                    finger = new Vector2(Number(words[1]), Number(words[2]));
                    EngineHost.SetMouseButton(true);
                    Frames(3);
                    return "";
                case "move":
                    Move(new Vector2(Number(words[1]), Number(words[2])));
                    return "";
                case "release":
                    EngineHost.SetMouseButton(false);
                    Frames(3);
                    return "";
                case "key":
                    EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                    Frames(1);
                    return "";
                case "type":
                    return Type(words[1], string.Join(" ", words.Skip(2)));
                case "show":
                    return Show.Screen();
                case "quit":
                    return "";
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            return "bad command: " + command;
        }
        return "unknown command: " + words[0] + " (wait S, click NAME, press X Y, move X Y, release, key KEY, type NAME TEXT, show, quit)";
    }

    /// <summary>
    /// Frames of 1/60 s for the given seconds of game time, or until the game quits.
    /// </summary>
    public static void Run(float seconds)
    {
        Frames(Mathf.RoundToInt(seconds * 60));
    }

    static void Frames(int n)
    {
        for (int i = 0; i < n && !EngineHost.QuitRequested; i++)
        {
            // The finger stays on its world point while the camera moves.
            var cam = Camera.main;
            if (cam != null)
                EngineHost.MousePosition = cam.WorldToScreenPoint(finger);
            EngineHost.Frame();
        }
    }

    /// <summary>
    /// Slides the mouse to the point in steps of a quarter unit a frame, as a drag would.
    /// </summary>
    static void Move(Vector2 to)
    {
        int steps = Mathf.Max(1, Mathf.CeilToInt((to - finger).magnitude / MoveStep));
        var from = finger;
        for (int i = 1; i <= steps && !EngineHost.QuitRequested; i++)
        {
            finger = Vector2.Lerp(from, to, (float)i / steps);
            Frames(1);
        }
        Frames(2);
    }

    static string Click(string path)
    {
        var found = FindAll<Button>(path).Where(Shown).ToList();
        if (found.Count != 1)
            return Missing("button", path, found);
        var button = found[0];
        if (!button.isActiveAndEnabled || !button.interactable)
            return PathOf(button.transform) + " does not take clicks now";
        try
        {
            button.OnPointerClick(null);
        }
        catch (Exception e)
        {
            // As in Unity, an exception in a click handler is logged and play goes on.
            Debug.LogException(e);
        }
        return "";
    }

    static string Type(string path, string text)
    {
        var found = FindAll<InputField>(path).Where(Shown).ToList();
        if (found.Count != 1)
            return Missing("input field", path, found);
        found[0].text = text;
        return "";
    }

    // Not under a disabled canvas (a hidden canvas draws nothing and takes no clicks).
    static bool Shown(Component c)
    {
        for (var t = c.transform; t != null; t = t.parent)
            if (t.GetComponent<Canvas>() is Canvas canvas && !canvas.enabled)
                return false;
        return true;
    }

    static string Missing<T>(string what, string path, List<T> found) where T : Component
    {
        if (found.Count == 0)
            return "no active " + what + " " + path;
        return path + " is ambiguous: " + string.Join(", ", found.Select(c => PathOf(c.transform)));
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    // Finding objects by name or path, for the commands and the tests.

    /// <summary>
    /// The live scene objects (active, not prefabs) in hierarchy order: roots in creation order,
    /// each followed by its children.
    /// </summary>
    public static List<Transform> Hierarchy()
    {
        var list = new List<Transform>();
        foreach (var t in UnityEngine.Object.FindObjectsOfType<Transform>())
            if (t.parent == null)
                Collect(t, list);
        return list;
    }

    static void Collect(Transform t, List<Transform> list)
    {
        list.Add(t);
        for (int i = 0; i < t.childCount; i++)
            if (t.GetChild(i).gameObject.activeSelf)
                Collect(t.GetChild(i), list);
    }

    /// <summary>
    /// An object's path from its root: names without "(Clone)", and "#i" after a name that several
    /// siblings share (i counts those siblings from 0, in order).
    /// </summary>
    public static string PathOf(Transform t)
    {
        var name = Name(t);
        var siblings = t.parent != null
            ? Enumerable.Range(0, t.parent.childCount).Select(t.parent.GetChild).ToList()
            : UnityEngine.Object.FindObjectsOfType<Transform>().Where(r => r.parent == null).ToList();
        var same = siblings.Where(s => Name(s) == name).ToList();
        if (same.Count > 1)
            name += "#" + same.IndexOf(t);
        return t.parent != null ? PathOf(t.parent) + "/" + name : name;
    }

    /// <summary>
    /// An object's name without "(Clone)".
    /// </summary>
    public static string Name(Transform t)
    {
        return t.name.Replace("(Clone)", "");
    }

    /// <summary>
    /// The active components of type T whose object matches the path: its last part names the
    /// object, earlier parts name some of its ancestors in order (so "PausePopup/restartButton"
    /// finds "PausePopup/container/restartButton").
    /// </summary>
    public static List<T> FindAll<T>(string path) where T : Component
    {
        var parts = path.Split('/');
        var found = new List<T>();
        foreach (var t in Hierarchy())
        {
            var component = t.GetComponent<T>();
            if (component == null)
                continue;
            var full = PathOf(t).Split('/');
            if (Matches(full[full.Length - 1], parts[parts.Length - 1]) && HasAncestors(full, parts))
                found.Add(component);
        }
        return found;
    }

    /// <summary>
    /// The one active object of that name or path, or null when there is none or several.
    /// </summary>
    public static GameObject Find(string path)
    {
        var found = FindAll<Transform>(path);
        return found.Count == 1 ? found[0].gameObject : null;
    }

    static bool HasAncestors(string[] full, string[] parts)
    {
        int j = 0;
        for (int i = 0; i < full.Length - 1 && j < parts.Length - 1; i++)
            if (Matches(full[i], parts[j]))
                j++;
        return j == parts.Length - 1;
    }

    // "name" matches "name" and "name#i"; "name#i" matches only itself.
    static bool Matches(string segment, string part)
    {
        return segment == part || (!part.Contains('#') && segment.StartsWith(part + "#"));
    }
}
