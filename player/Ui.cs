// The player's scene building blocks: objects, texts and buttons made in code, their serialized
// fields set and their events wired as a scene file and the Inspector would. Art is left blank.
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Ui
{
    /// <summary>
    /// A new object under the parent (a root without one), sized like the scene's rect.
    /// </summary>
    public static GameObject Obj(string name, Object parent = null, float width = 200, float height = 40)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent is GameObject parentObject ? parentObject.transform : ((Component)parent).transform);
        ((RectTransform)go.transform).sizeDelta = new Vector2(width, height);
        return go;
    }

    /// <summary>
    /// Adds a component and sets its serialized fields from name, value pairs.
    /// </summary>
    public static T Add<T>(GameObject go, params object[] fields) where T : Component
    {
        T component = go.AddComponent<T>();
        for (int i = 0; i + 1 < fields.Length; i += 2) Host.Set(component, (string)fields[i], fields[i + 1]);
        return component;
    }

    public static Transform Canvas()
    {
        return Obj("Canvas", null, 800, 1280).transform;
    }

    public static RectTransform Rect(Component component)
    {
        return (RectTransform)component.transform;
    }

    public static Text Text(string name, Object parent, string text = "", float width = 200)
    {
        Text label = Obj(name, parent, width).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// A static label: its text is a Strings.csv key that TextElement translates.
    /// </summary>
    public static Text Label(string name, Object parent, string key, float width = 200)
    {
        Text label = Text(name, parent, key, width);
        label.gameObject.AddComponent<TextElement>();
        return label;
    }

    public static TextMeshProUGUI Tmp(string name, Object parent, string text = "")
    {
        TextMeshProUGUI label = Obj(name, parent).AddComponent<TextMeshProUGUI>();
        label.text = text;
        return label;
    }

    public static Image Image(string name, Object parent, float width = 40, float height = 40)
    {
        return Obj(name, parent, width, height).AddComponent<Image>();
    }

    /// <summary>
    /// A button whose onClick calls the method on the target, as wired in the Inspector.
    /// </summary>
    public static Button Button(string name, Object parent, string key, Object target, string method)
    {
        Button button = Image(name, parent, 200, 60).gameObject.AddComponent<Button>();
        Label("Label", button, key);
        Host.Listen(button.onClick, target, method);
        return button;
    }

    public static T Clickable<T>(string name, Object parent, string key = null) where T : Component
    {
        T button = Image(name, parent, 200, 60).gameObject.AddComponent<T>();
        if (key != null) Label("Label", button, key);
        return button;
    }

    public static LoadSceneButton SceneButton(string name, Object parent, string key, GameConstants.Scene scene)
    {
        LoadSceneButton button = Clickable<LoadSceneButton>(name, parent, key);
        button.SetScene(scene);
        return button;
    }

    public static void Back(Object parent)
    {
        SceneButton("Back", parent, "_back", GameConstants.Scene.MENU);
    }

    /// <summary>
    /// A popup prefab (marked by the caller once complete): a text, an OK and a cancel button
    /// with labels. A null key leaves that text to Init.
    /// </summary>
    public static T Popup<T>(string name, string key, string okKey, string cancelKey) where T : Popup
    {
        GameObject root = Obj(name, null, 700, 500);
        T popup = Add<T>(root, "_text", TextOrLabel("Text", root, key, 600),
            "_okButton", Clickable<SimpleButton>("OK", root), "_okText", TextOrLabel("Label", root.transform.GetChild(1), okKey),
            "_cancelButton", Clickable<SimpleButton>("Cancel", root), "_cancelText", TextOrLabel("Label", root.transform.GetChild(2), cancelKey));
        return popup;
    }

    /// <summary>
    /// A text that TextElement translates when its text is a key.
    /// </summary>
    private static Text TextOrLabel(string name, Object parent, string key, float width = 200)
    {
        return key == null ? Text(name, parent, "", width) : Label(name, parent, key, width);
    }

    public static T Prefab<T>(T component) where T : Component
    {
        Host.MarkPrefab(component.gameObject);
        return component;
    }

    public static ColorScheme Scheme(float r, float g, float b)
    {
        ColorScheme scheme = ScriptableObject.CreateInstance<ColorScheme>();
        scheme.color = new Color(r, g, b, 1);
        return scheme;
    }

    /// <summary>
    /// A file of data/ as the TextAsset a scene file would reference.
    /// </summary>
    public static TextAsset Data(string file)
    {
        return new TextAsset(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, file)));
    }
}
