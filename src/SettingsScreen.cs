using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

/// <summary>
/// Class to manage the settings screen.
/// </summary>
public class SettingsScreen : MonoBehaviour
{
    /// <summary>
    /// Custom and persistent prefab for a popup
    /// </summary>
    [SerializeField]
    private Popup _popup;

    /// <summary>
    /// waiting popup is only necessary when sharing / rating
    /// </summary>
    private GameConstants.Trophy _waitingForTrophy = GameConstants.Trophy.COUNT;

    /// <summary>
    /// Reset all the progress with a popup query to confirm.
    /// </summary>
    public void TryResetGame()
    {
        Popup pop = Instantiate(_popup);
        pop.Init(StringLoader.GetString(GameConstants.StringResetGameQuery), StringLoader.GetString(GameConstants.StringPopupNo),
            StringLoader.GetString(GameConstants.StringPopupYes), null, ResetGame);
    }

    private void ResetGame()
    {
        GameProgress.DeleteProgress();
        SceneManager.LoadScene(GameConstants.GetSceneName(GameConstants.Scene.LOADING));
    }

    /// <summary>
    /// Open the system share page with a custom share text and open the trophy if unlocked. 
    /// </summary>
    public void Share()
    {
        GameProgress.SetTrophyDone((int)GameConstants.Trophy.SHARE);

        NativeShare share = new NativeShare();
        share.SetTitle(StringLoader.GetString(GameConstants.ShareTitle));
        share.SetSubject(StringLoader.GetString(GameConstants.ShareSubject));
        share.SetText(StringLoader.GetString(GameConstants.ShareText));
        share.Share();
    }

    /// <summary>
    /// Open the store page to rate the app and open the trophy if unlocked. 
    /// </summary>
    public void Rate()
    {
        GameProgress.SetTrophyDone((int)GameConstants.Trophy.RATE);

        // Get the app's package Name
        string url = string.Empty;
        string package = string.Empty;
#if UNITY_EDITOR
        url = GameConstants.StorePageAndroid;
#elif UNITY_ANDROID
        url = GameConstants.StorePageAndroid;
#elif UNITY_IOS
        url = GameConstants.StorePageIOS;
#endif
        package = Application.identifier;

        // Launch the AppStore/Google play store
        if (!string.IsNullOrEmpty(url))
            Application.OpenURL(string.Format(url, package));
    }
}
