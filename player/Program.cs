// The player: does the engine's part for the game's scripts. It registers and builds the scenes
// (Scenes*.cs), runs frames at 30 a second and passes typed commands on as input.
using System;
using System.Globalization;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player
{
    /// <summary>
    /// Reads one command per line from standard input until input ends, where ReadLine gives null,
    /// or until Run returns false for quit; the loop body is empty because the condition does all
    /// the work.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null && Run(line)) { }
    }

    /// <summary>
    /// Sets the build's settings, registers the scenes in build order and loads the first.
    /// </summary>
    public static void Start()
    {
        Host.Reset();
        Application.version = typeof(Player).Assembly.GetName().Version.ToString(3);
        Application.identifier = "de.example.quiz";
        Scenes.Register();
        // Build index 0 is the first scene that Scenes.Register registers, the Loading scene.
        SceneManager.LoadScene(0);
        // With 0 seconds the wait loop runs CeilToInt(-0.001) = 0 frames, so only the trailing
        // frame runs, plus the extra one for the new scene; the first scene is built and started
        // before any command is read.
        Run("wait 0");
    }

    /// <summary>
    /// Runs one typed command, followed by a frame. False when the player quits.
    /// </summary>
    public static bool Run(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A blank or all-space line runs no frame.
        if (words.Length == 0) return true;
        // Everything after the command word, with its inner spaces kept, so a js message can hold
        // spaces: "js  a b" gives "a b".
        string rest = line.Trim().Substring(words[0].Length).Trim();
        // Set only when click or drag found its object; the trailing frame is then skipped, so
        // those commands depend on Host.Click or Host.Drag for their frame.
        bool framed = false;
        switch (words[0])
        {
            case "quit":
                return false;
            case "show":
                Console.Write(Show());
                break;
            case "click":
                GameObject clicked = Find(words, 1);
                framed = clicked != null;
                // The optional third word becomes the pointer's x and y stays 0: "click OK:1 12.5"
                // clicks the second OK at (12.5, 0).
                if (framed) Host.Click(clicked, new Vector2(words.Length > 2 ? Number(words[2]) : 0, 0));
                break;
            case "drag":
                GameObject dragged = Find(words, 1);
                framed = dragged != null;
                // A missing target word passes null; a target word that isn't found prints "Not
                // found" and also passes null.
                if (framed) Host.Drag(dragged, words.Length > 2 ? Find(words, 2) : null);
                break;
            case "select":
                Dropdown dropdown = Find(words, 1)?.GetComponent<Dropdown>();
                // The cast truncates, so "select Gap0 1.9" picks option 1; an unknown name or a
                // missing value changes nothing, but a frame still runs.
                if (dropdown != null && words.Length > 2) dropdown.value = (int)Number(words[2]);
                break;
            case "slide":
                Slider slider = Find(words, 1)?.GetComponent<Slider>();
                if (slider != null && words.Length > 2) slider.value = Number(words[2]);
                break;
            case "wait":
                // The 0.001 stops float error from adding a frame at exact multiples: at a frame
                // time of 1/30 s, "wait 1" runs 30 frames here, then the trailing frame adds one.
                for (int i = Mathf.CeilToInt(Number(words.Length > 1 ? words[1] : "0") / Host.FrameTime - 0.001f); i > 0; i--)
                    Host.Frame(Host.FrameTime);
                break;
            case "js":
                InAppBrowser.SendJSMessage(rest);
                break;
            case "close":
                InAppBrowser.CloseBrowser();
                break;
            default:
                // An unknown command only prints the usage and runs no frame.
                Console.WriteLine("Commands: show, click NAME[:N] [X], drag NAME [TARGET], select NAME N, slide NAME V, wait S, js MESSAGE, close, quit");
                return true;
        }
        if (!framed) Host.Frame(Host.FrameTime);
        // A scene loaded at the end of that frame is seen once it has started.
        if (Scenes.Loaded)
        {
            // The flag is cleared before the extra frame, so a scene loaded during that frame
            // keeps it set until the next command.
            Scenes.Loaded = false;
            Host.Frame(Host.FrameTime);
        }
        return true;
    }

    private static float Number(string text)
    {
        // The invariant culture parses "0.5" the same on every machine; since its default style
        // allows thousands separators, "1,5" reads as 15.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The first active object of that name in show's order, or with NAME:N the N-th.
    /// </summary>
    public static GameObject Find(string[] words, int index)
    {
        // A missing word gives null without printing "Not found".
        if (words.Length <= index) return null;
        string name = words[index];
        int n = 0;
        int colon = name.LastIndexOf(':');
        // Only a colon after the first character followed by an integer splits the word: "Score:2"
        // asks for the third "Score", while ":2" and "a:b" stay whole names; a failed TryParse
        // leaves n at 0.
        if (colon > 0 && int.TryParse(name.Substring(colon + 1), out n)) name = name.Substring(0, colon);
        // An open popup covers the screen: only the newest one takes input.
        GameObject popup = null;
        foreach (GameObject root in Host.Roots)
            if (root.activeSelf && root.GetComponent<Popup>() != null) popup = root;
        // While a popup is open, objects behind it are never found and print "Not found".
        foreach (GameObject root in popup != null ? new[] { popup } : Host.Roots)
        {
            // n is passed by ref, so the count of matches carries on from one root into the next.
            GameObject found = Find(root, name, ref n);
            if (found != null) return found;
        }
        Console.WriteLine("Not found: " + words[index]);
        return null;
    }

    /// <summary>
    /// Searches depth-first, parent before its children; an inactive object hides its whole
    /// subtree.
    /// </summary>
    private static GameObject Find(GameObject go, string name, ref int n)
    {
        if (!go.activeSelf) return null;
        // The && means only name matches decrement n; with n = 1 the first match brings n to 0 and
        // the second is returned.
        if (go.name == name && n-- == 0) return go;
        foreach (Transform child in go.transform)
        {
            GameObject found = Find(child.gameObject, name, ref n);
            if (found != null) return found;
        }
        return null;
    }

    /// <summary>
    /// The screen: the active objects, indented, with their text and what input they take.
    /// </summary>
    public static string Show()
    {
        StringBuilder screen = new StringBuilder();
        if (InAppBrowser.IsInAppBrowserOpened()) screen.AppendLine("[InAppBrowser] " + InAppBrowser.OpenedURL);
        foreach (GameObject root in Host.Roots) Show(root, 0, screen);
        return screen.ToString();
    }

    private static void Show(GameObject go, int depth, StringBuilder screen)
    {
        Image image = go.GetComponent<Image>();
        // && binds tighter than ||, so an object is skipped together with its children when it is
        // inactive or when its Image is disabled.
        if (!go.activeSelf || image != null && !image.enabled) return;
        screen.Append(' ', depth * 2).Append(go.name);
        Text text = go.GetComponent<Text>();
        TextMeshProUGUI textMesh = go.GetComponent<TextMeshProUGUI>();
        Dropdown dropdown = go.GetComponent<Dropdown>();
        Slider slider = go.GetComponent<Slider>();
        if (image != null && image.sprite != null) screen.Append(" (").Append(image.sprite.name).Append(')');
        if (text != null) screen.Append(" \"").Append(text.text).Append('"');
        if (textMesh != null)
        {
            screen.Append(" \"").Append(textMesh.text).Append('"');
            foreach (TMP_LinkInfo link in textMesh.textInfo.linkInfo)
                screen.Append(" [link ").Append(link.linkTextfirstCharacterIndex).Append('-').Append(link.linkTextfirstCharacterIndex + link.linkTextLength - 1).Append(']');
        }
        // The options check keeps options[value] from running on an empty list.
        if (dropdown != null && dropdown.options.Count > 0) screen.Append(" \"").Append(dropdown.options[dropdown.value].text).Append('"');
        if (slider != null) screen.Append(" = ").Append(slider.value.ToString(CultureInfo.InvariantCulture));
        if (go.GetComponent<IPointerClickHandler>() != null) screen.Append(" [click]");
        if (go.GetComponent<IDragHandler>() != null) screen.Append(" [drag]");
        if (go.GetComponent<IDropHandler>() != null) screen.Append(" [drop]");
        // The valid indexes for the select command, 0 to Count - 1.
        if (dropdown != null) screen.Append(" [select 0-").Append(dropdown.options.Count - 1).Append(']');
        if (slider != null) screen.Append(" [slide ").Append(slider.minValue).Append('-').Append(slider.maxValue).Append(']');
        screen.AppendLine();
        foreach (Transform child in go.transform) Show(child.gameObject, depth + 1, screen);
    }
}
