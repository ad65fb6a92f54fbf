/*
 * Holds fixed lookup tables and keys for the rest of the game: scene names indexed by the Scene
 * enum, a map from trophy index to scene, builders that add an index to a localization key prefix,
 * untranslated error texts, and store page formats. Callers pass the string keys to StringLoader,
 * and scene names to SceneManager.
 */
using UnityEngine;

/// <summary>
/// All non mutable variables.
/// </summary>
public static class GameConstants
{
    /// <summary>
    /// The order must match the Scene enum, because GetSceneName indexes this array by the enum
    /// value; Scene.MAP (2) gives "Map".
    /// </summary>
    public static readonly string[] sceneNames = new[] { "Menu", "Quiz Menu", "Map", "Tools", "Quiz", "Intro", "Trophies", "Settings", "Help", "Info", "Loading" };
    /// <summary>
    /// Scene enum for convenient scene referencing
    /// </summary>
    public enum Scene { MENU, QUIZMENU, MAP, TOOLS, QUIZ, INTRO, TROPHIES, SETTINGS, HELP, INFO, LOADING, NONE };
    /// <summary>
    /// Has five entries, so only indices 0 to 4 map to a scene.
    /// </summary>
    private static readonly Scene[] trophyScene = new[] { Scene.QUIZMENU, Scene.MAP, Scene.TOOLS, Scene.SETTINGS, Scene.SETTINGS };
    /// <summary>
    /// Trophy enum for convenient referencing
    /// </summary>
    public enum Trophy { MAP, TOOLS, SHARE, RATE, COUNT }

    /// <summary>
    /// TrophyScreen multiplies this by LevelLoader.LevelCount to get the maximum total stars for
    /// its progress bar.
    /// </summary>
    public const int MaxStarsPerLevel = 3;
    /// <summary>
    /// GameProgress sizes its trophy flag array with this.
    /// </summary>
    public const int NumSpecialTrophies = 4;

    public const string SaveFileName = "progress.sav";

    /// <summary>
    /// Get the scene name corresponding to the given enum value
    /// </summary>
    public static string GetSceneName(Scene scene)
    {
        int index = (int)scene;
        // Scene.NONE is 11, which equals the array length, so it logs an error and yields an empty
        // name.
        if (index < 0 || index >= sceneNames.Length)
        {
            Debug.LogError(ErrorInvalidScene);
            return string.Empty;
        }
        return sceneNames[index];
    }

    /// <summary>
    /// Get the corresponding scene to the given trophy index
    /// </summary>
    public static Scene GetTrophyScene(int index)
    {
        if (index < 0 || index >= trophyScene.Length)
        {
            // Out-of-range indices give NONE rather than throwing.
            return Scene.NONE;
        }
        return trophyScene[index];
    }

    /// <summary>
    /// Wherever we need names, all names should be ensured to be existing in the feloading on demand language class
    /// </summary>
    public static string StringLocked(int index)
    {
        // For example, index 2 gives "_locked2".
        return "_locked" + index;
    }

    public const string StringQuestion = "_question";
    public const string StringCancel = "_cancel";
    public const string StringOK = "_ok";
    public const string StringYes = "_yes";
    public const string StringNo = "_no";
    public const string StringToMenu = "_to_menu";
    public const string StringContinue = "_continue";
    public static string StringIntro(int index)
    {
        return "_intro" + index;
    }
    public static string StringIntroGapOption(int gap, int option)
    {
        // For example, gap 1 and option 3 give "_introGap1_option3".
        return "_introGap" + gap + "_option" + option;
    }
    public const string StringIntroCloze = "_introCloze";
    public const string StringQuizSummary = "_quizSummary";
    public const string StringRewardLink = "_rewardLink";
    public static string StringRank(int index)
    {
        return "_rank" + index;
    }
    public static string StringRankDescription(int index)
    {
        return "_rankDescription" + index;
    }
    public static string StringTrophyTitle(int index)
    {
        return "_trophy" + index + "_title";
    }
    public static string StringTrophyDescription(int index)
    {
        return "_trophy" + index + "_description";
    }
    public const string StringResetGameQuery = "_resetGameQuery";
    public const string StringLeaveGameQuery = "_leaveGame";
    public const string StringPopupYes = "_popupYes";
    public const string StringPopupNo = "_popupNo";
    /// <summary>
    /// InfoScreen uses the looked-up text as a format string with Application.version as {0}.
    /// </summary>
    public const string StringInfo = "_infoText0";

    public const string ShareTitle = "_shareGame";
    public const string ShareSubject = "_shareTitle";
    public const string ShareText = "_shareText";

    /// <summary>
    /// These are shown as they are, without going through StringLoader.
    /// </summary>
    public const string ErrorNoQuestions = "No questions available for this level.";
    public const string ErrorQuestionType = "Question type not supported.";
    public const string ErrorInvalidScene = "Invalid scene index.";
    public const string ErrorNoDropdownOptions = "No options.";

    /// <summary>
    /// SettingsScreen.Rate fills {0} with Application.identifier.
    /// </summary>
    public const string StorePageAndroid = "market://details?id={0}";
    public const string StorePageIOS = "itms-apps://itunes.apple.com/app/id{0}?action=write-review";
    public const string AppIdIOS = "YOUR_IOS_APP_ID";
}
