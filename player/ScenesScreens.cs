// The player's other screens: map, tools, trophies and settings.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// The map is a single root carrying ShowMap, MapIO and Location, with no canvas of its own
    /// except the one for Back.
    /// </summary>
    private static void Map()
    {
        GameObject map = Ui.Obj("Map");
        ShowMap showMap = map.AddComponent<ShowMap>();
        MapIO mapIO = map.AddComponent<MapIO>();
        map.AddComponent<Location>();
        InAppBrowserBridge bridge = Ui.Obj("InAppBrowserBridge").AddComponent<InAppBrowserBridge>();
        // Browser messages go to MapIO.OnMessageFromJS, and closing the browser calls
        // ShowMap.HandleChange.
        Host.Listen(bridge.onJSCallback, mapIO, "OnMessageFromJS");
        Host.Listen(bridge.onBrowserClosed, showMap, "HandleChange");
        // Back gets a fresh canvas, since the map has none.
        Ui.Back(Ui.Canvas());
    }

    private static void Tools()
    {
        Transform canvas = Ui.Canvas();
        Ui.Label("Title", canvas, "_tools_title");
        Dropdown select = Ui.Obj("Category", canvas).AddComponent<Dropdown>();
        Image loading = Ui.Image("Loading", canvas);
        // A CanvasGroup goes on the loading image, and ToolFillList gets the image's
        // RectTransform.
        loading.gameObject.AddComponent<CanvasGroup>();
        Button button = Ui.Image("ToolEntry", null, 700, 100).gameObject.AddComponent<Button>();
        // The tool entry prefab is a root Button holding a TMP title and a 100 by 100 RawImage
        // logo.
        ToolEntry entry = Ui.Add<ToolEntry>(button.gameObject, "_uiTextBox", Ui.Tmp("Title", button), "_uiButton", button,
            "_uiImage", Ui.Obj("Logo", button, 100, 100).AddComponent<RawImage>());
        ToolFillList list = Ui.Add<ToolFillList>(Ui.Obj("List", canvas, 800, 900), "_loadingAnimation", Ui.Rect(loading),
            "_prefab", Ui.Prefab(entry).gameObject, "_select", select);
        // Choosing a category, including with the select command, calls OnSelectCategory on the
        // list.
        Host.Listen(select.onValueChanged, list, "OnSelectCategory");
        Ui.Back(canvas);
    }

    private static void Trophies()
    {
        Transform canvas = Ui.Canvas();
        Ui.Label("Title", canvas, "_trophies_title");
        TrophyProgress progress = Ui.Obj("TrophyProgress", null, 700, 120).AddComponent<TrophyProgress>();
        Host.Set(progress, "_title", Ui.Text("Title", progress));
        Host.Set(progress, "_description", Ui.Text("Description", progress, "", 500));
        // The star and the progress text are each passed as a one-element array.
        Host.Set(progress, "_star", new[] { Ui.Image("Star", progress) });
        Host.Set(progress, "_starSpriteNormal", new Sprite { name = "star" });
        // The sprites are named "star" and "special", so show reveals which one a star shows.
        Host.Set(progress, "_starSpriteSpecial", new Sprite { name = "special" });
        Host.Set(progress, "_progressMask", Ui.Rect(Ui.Image("Progress", progress, 500, 20)));
        Host.Set(progress, "_progressText", new[] { Ui.Text("ProgressText", progress) });
        // Its Go button is given the scene NONE.
        Host.Set(progress, "_button", Ui.SceneButton("Go", progress, "_trophies_go", GameConstants.Scene.NONE));

        // The popups come from the same builders as in the quiz menu, each one a new prefab.
        TrophyScreen screen = Ui.Add<TrophyScreen>(canvas.gameObject, "_trophyPrefab", Ui.Prefab(progress),
            "_trophyContainer", Ui.Obj("Trophies", canvas, 800, 700).transform,
            "_requiredStarsNormal", Ui.Text("RequiredStars", canvas), "_requiredStarsSpecial", Ui.Text("RequiredTrophies", canvas),
            "_currentStarsNormal", Ui.Text("CurrentStars", canvas), "_currentStarsSpecial", Ui.Text("CurrentTrophies", canvas),
            "_popupNoTrophyPrefab", PopupNoTrophy(), "_popupTrophyPrefab", PopupTrophy());
        Button finalTrophy = Ui.Button("FinalTrophy", canvas, "_trophies_open", screen, "OpenTrophy");
        // The shadow is a child of the button and takes the button's RectTransform as _uiElement.
        Ui.Add<UIShadow>(Ui.Image("Shadow", finalTrophy).gameObject, "_uiElement", Ui.Rect(finalTrophy));
        Ui.Back(canvas);
    }

    private static void Settings()
    {
        Transform canvas = Ui.Canvas();
        Ui.Label("Title", canvas, "_settings_title");
        // The settings popup prefab has no text, OK or cancel key.
        SettingsScreen settings = Ui.Add<SettingsScreen>(canvas.gameObject, "_popup", Ui.Prefab(Ui.Popup<Popup>("Popup", null, null, null)));
        // Each of the three buttons calls a method on SettingsScreen: TryResetGame, Share and
        // Rate.
        Ui.Button("Reset", canvas, "_settings_reset", settings, "TryResetGame");
        Ui.Button("Share", canvas, "_settings_share", settings, "Share");
        Ui.Button("Rate", canvas, "_settings_rate", settings, "Rate");
        Ui.Back(canvas);
    }
}
