// The player's scenes, built in code in place of Unity's scene files.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Whether a scene was built since the player last looked.
    /// </summary>
    public static bool Loaded;

    /// <summary>
    /// The build order: ShowMap's LoadScene(2) leads to the menu.
    /// </summary>
    public static void Register()
    {
        // The two arrays are parallel, and entry i is registered i-th, so its build index is i:
        // Loading is 0 and Menu is 2.
        System.Action[] builders = { Loading, Intro, Menu, QuizMenu, Map, Tools, Quiz, Trophies, Settings, Help, Info };
        string[] names = { "Loading", "Intro", "Menu", "Quiz Menu", "Map", "Tools", "Quiz", "Trophies", "Settings", "Help", "Info" };
        for (int i = 0; i < names.Length; i++)
        {
            // The builder is copied into a local inside the loop so that each lambda captures its
            // own entry; capturing builders[i] would read the shared i, which equals names.Length
            // once the loop ends.
            System.Action build = builders[i];
            // Loaded is set before building, so Run gives the new scene one extra frame to start.
            Host.RegisterScene(names[i], () => { Loaded = true; build(); });
        }
    }

    private static void Loading()
    {
        GameObject root = Ui.Obj("Persistent");
        Ui.Add<PersistentObject>(root);
        // Ui.Data reads each file from the streaming assets path while the scene is being built,
        // so a missing file throws here.
        Ui.Add<StringLoader>(root, "_file", Ui.Data("Strings.csv"));
        Ui.Add<LevelLoader>(root, "_file", Ui.Data("Levels.csv"));
        Ui.Add<QuestionLoader>(root, "_files", new[] { Ui.Data("Questions.csv") });
        // The text key is "_trophyWon" and the cancel label is "_close"; the OK button is then
        // hidden, so the cancel button is the only one left.
        Popup trophy = Ui.Popup<Popup>("PopupTrophyWon", "_trophyWon", null, "_close");
        Host.Get<SimpleButton>(trophy, "_okButton").gameObject.SetActive(false);
        // The popup is marked as a prefab and handed over as its GameObject, not as the Popup
        // component.
        Ui.Add<TrophyPopupHandler>(root, "_popup", Ui.Prefab(trophy).gameObject);

        Transform canvas = Ui.Canvas();
        Ui.Label("Title", canvas, "_loading");
        // LoadingScreen gets the RectTransform of the animation image, not the Image.
        Ui.Add<LoadingScreen>(canvas.gameObject, "_loadingAnimation", Ui.Rect(Ui.Image("LoadingAnimation", canvas)));
    }

    private static void Intro()
    {
        Transform canvas = Ui.Canvas();
        Ui.Label("Title", canvas, "_intro_title");
        // The cloze text starts empty and is given to IntroScreen along with the three Dropdown
        // gaps.
        Text cloze = Ui.Text("Cloze", canvas, "", 700);
        Dropdown[] gaps = new Dropdown[3];
        for (int i = 0; i < gaps.Length; i++) gaps[i] = Ui.Obj("Gap" + i, canvas).AddComponent<Dropdown>();
        IntroScreen intro = Ui.Add<IntroScreen>(canvas.gameObject, "_clozeText", cloze, "_dropdowns", gaps);
        // The Done button's onClick calls IntroScreen's Done method.
        Ui.Button("Done", canvas, "_intro_done", intro, "Done");
    }

    private static void Menu()
    {
        // Colour parts run from 0 to 1 and Ui.Scheme sets alpha to 1; light is white.
        ColorScheme light = Ui.Scheme(1, 1, 1), dark = Ui.Scheme(0, 0.2f, 0.4f), accent = Ui.Scheme(0.84f, 0.31f, 0.09f);
        ButtonColorScheme buttonScheme = ScriptableObject.CreateInstance<ButtonColorScheme>();
        buttonScheme.up = dark;
        buttonScheme.down = accent;
        // The camera takes the light scheme, the same one as the background.
        Ui.Add<ColorCameraElement>(Ui.Obj("Camera").AddComponent<Camera>().gameObject, "_colorScheme", light);

        Transform canvas = Ui.Canvas();
        Ui.Add<ColorImageElement>(Ui.Image("Background", canvas, 800, 1280).gameObject, "_colorScheme", light);
        Ui.Add<ColorTextElement>(Ui.Label("Title", canvas, "_menu_title").gameObject, "_colorScheme", dark);
        // The feedback label is passed as a GameObject, which ActivateCheatButton receives as
        // _cheatFeedback.
        Ui.Add<ActivateCheatButton>(Ui.Image("Logo", canvas).gameObject, "_cheatFeedback", Ui.Label("CheatFeedback", canvas, "_cheatActive").gameObject);
        Ui.Clickable<StarCheatButton>("StarCheat", canvas, "_starCheat");
        Ui.Label("StarsLabel", canvas, "_stars");
        Ui.Text("Stars", canvas).gameObject.AddComponent<TextCurrentStars>();

        GameObject grid = Ui.Obj("Grid", canvas, 800, 1000);
        GridLayoutGroup group = grid.AddComponent<GridLayoutGroup>();
        group.padding = new RectOffset(20, 20, 20, 20);
        group.spacing = new Vector2(20, 20);
        grid.AddComponent<DynamicGridLayout>();
        // This array runs parallel to the scenes array; lower-casing a name gives its label key,
        // so "QuizMenu" becomes "_menu_quizmenu", the same key as the Quiz Menu scene's title.
        string[] names = { "QuizMenu", "Map", "Tools", "Trophies", "Settings", "Help", "Info" };
        GameConstants.Scene[] scenes = { GameConstants.Scene.QUIZMENU, GameConstants.Scene.MAP, GameConstants.Scene.TOOLS,
            GameConstants.Scene.TROPHIES, GameConstants.Scene.SETTINGS, GameConstants.Scene.HELP, GameConstants.Scene.INFO };
        for (int i = 0; i < names.Length; i++)
        {
            LoadSceneButton button = Ui.SceneButton(names[i], grid, "_menu_" + names[i].ToLower(), scenes[i]);
            button.gameObject.AddComponent<ColorButton>();
            Ui.Add<ColorButtonElement>(button.gameObject, "_colorScheme", buttonScheme);
            // Child 0 is the label that Clickable adds, since the new Image has no other children;
            // the button and its label get the same scheme.
            Ui.Add<ColorButtonElement>(button.transform.GetChild(0).gameObject, "_colorScheme", buttonScheme);
        }
    }

    private static void Help()
    {
        Transform canvas = Ui.Canvas();
        Ui.Label("Title", canvas, "_help_title");
        // The text holds the key "_help_text", and TextElement translates it; TMPLinkHandler goes
        // on the same object as the links.
        TextMeshProUGUI text = Ui.Tmp("HelpText", canvas, "_help_text");
        text.gameObject.AddComponent<TextElement>();
        text.gameObject.AddComponent<TMPLinkHandler>();
        Ui.Back(canvas);
    }

    private static void Info()
    {
        Transform canvas = Ui.Canvas();
        Ui.Label("Title", canvas, "_info_title");
        // The Info text starts empty and has no TextElement; InfoScreen receives it as
        // _textContainer.
        TextMeshProUGUI text = Ui.Tmp("InfoText", canvas);
        text.gameObject.AddComponent<TMPLinkHandler>();
        Ui.Add<InfoScreen>(canvas.gameObject, "_textContainer", text);
        Ui.Back(canvas);
    }
}
