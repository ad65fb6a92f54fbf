/*
 * Drives the map screen in the in-app browser. Start unlocks the map trophy and opens the local
 * page, and MapIO sets _openLink and _url and closes the browser when the page asks for a link.
 * HandleChange then decides by these flags: open the pending URL, reopen the map after a link was
 * shown, or leave for scene 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class ShowMap : MonoBehaviour
{
    private bool _hasMapStarted = false;
    /// <summary>
    /// Set once an external link has been opened, so that closing it returns to the map instead of
    /// leaving.
    /// </summary>
    public bool _linkOpen = false;
    public bool _openLink = false;

    public string pathToFile = "/LocalSite/index.html";
    public string _url = string.Empty;

    public void Start()
    {
        _hasMapStarted = true;
        _openLink = false;
        _linkOpen = false;


        // If SetTrophyDone returns true the browser starts at once; otherwise StartBrowser is
        // handed over as a callback.
        bool unlockNow = GameProgress.SetTrophyDone((int)GameConstants.Trophy.MAP, StartBrowser);
        if (unlockNow)
        {
            StartBrowser();
        }
    }

    public void StartBrowser()
    {
        InAppBrowser.DisplayOptions displayOptions;

        displayOptions = new InAppBrowser.DisplayOptions();
        displayOptions.displayURLAsPageTitle = false;
        displayOptions.pageTitle = "Local File Example";
        displayOptions.hidesTopBar = true;

        InAppBrowser.OpenLocalFile(pathToFile, displayOptions);

        Tracking.StartMap();
    }

    void Update()
    {
    }

    public void HandleChange()
    {
        if (_hasMapStarted && !InAppBrowser.IsInAppBrowserOpened())
        {
            // Trace: the page sends a URL, which sets _openLink and closes the browser, so the
            // link opens and _linkOpen is set. Closing the link reruns Start, which reopens the
            // map with the flags cleared, and closing the map then loads scene 2.
            if (_openLink)
            {
                _openLink = false;

                InAppBrowser.DisplayOptions displayOptions;
                displayOptions = new InAppBrowser.DisplayOptions();
                displayOptions.displayURLAsPageTitle = false;
                displayOptions.backButtonText = "< zurück";
                displayOptions.pageTitle = string.Empty;
                displayOptions.barBackgroundColor = "#003366";
                displayOptions.textColor = "#FFFFFF";
                displayOptions.browserBackgroundColor = "#FFFFFF";
                displayOptions.loadingIndicatorColor = "#D64F17";
                displayOptions.titleFontSize = "12";
                displayOptions.backButtonFontSize = "22";
                displayOptions.backButtonLeftRightMargin = "20";

                InAppBrowser.OpenURL(_url, displayOptions);
                FindObjectOfType<ShowMap>()._linkOpen = true;
            }
            else if (_linkOpen)
            {
                Start();
            }
            else
            {
                SceneManager.LoadScene(2);
            }
        }
        else if (InAppBrowser.IsInAppBrowserOpened())
        {
            // While a browser is still open, it is closed and the scene is left directly.
            InAppBrowser.CloseBrowser();
            SceneManager.LoadScene(2);
        }
    }
}
