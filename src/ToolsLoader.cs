/*
 * Defines one row of the tool list and a data holder for tool records. ToolEntry.Init shows the
 * tool's title, wires the button and, if a logo URL exists, downloads the logo. A click unlocks
 * the tools trophy, records the opening with Tracking and opens the tool's link in the in-app
 * browser.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Networking;
using System;
using System.Collections.Generic;
using TMPro;

/// <summary>
/// An asset holding an array of tool records, creatable from the asset menu.
/// </summary>
[System.Serializable]
[CreateAssetMenu(menuName = "ToolsDataDummy")]
public class ToolsDataDummy : ScriptableObject
{
    public tool[] daten;
}

public class ToolEntry : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI _uiTextBox;
    [SerializeField] private Button _uiButton;
    [SerializeField] private RawImage _uiImage;

    private tool _dataTool;

    // Use this for initialization
    public void Init(tool t)
    {
        _dataTool = t;
        _uiTextBox.text = t.title;
        _uiButton.onClick.AddListener(() => { OpenLink(); });

        // wenn die daten ein Bild beinhalten kann es geladen werden
        if (t.logo != null && t.logo.Length > 0)
        {
            StartCoroutine(GetImage(t.logo));
        }
    }

    private void OpenLink()
    {
        // When SetTrophyDone returns true the browser opens now; otherwise StartBrowser is passed
        // along as a callback.
        bool unlockNow = GameProgress.SetTrophyDone((int)GameConstants.Trophy.TOOLS, StartBrowser);
        if (unlockNow)
        {
            StartBrowser();
        }
    }

    private void StartBrowser()
    {
        Debug.Log("Open URL: " + _dataTool.link);

        Tracking.OpenTool(_dataTool.title);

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
        displayOptions.titleLeftRightPadding = "20";

        InAppBrowser.OpenURL(_dataTool.link, displayOptions);
    }

    public IEnumerator GetImage(string url)
    {
        // Disposed when the download is done, like the list request.
        using UnityWebRequest www = UnityWebRequestTexture.GetTexture(url);
        yield return www.SendWebRequest();

        if (www.isNetworkError || www.isHttpError)
        {
            Debug.Log(www.error);
        }
        else
        {

            Texture myTexture = DownloadHandlerTexture.GetContent(www);

            // Textures 20 pixels wide or less are ignored and the RawImage keeps its texture.
            if (myTexture != null && myTexture.width > 20)
            {
                _uiImage.texture = myTexture;
                // A new AspectRatioFitter is added on each successful load.
                AspectRatioFitter ratioFitter = _uiImage.gameObject.AddComponent<AspectRatioFitter>();

                ratioFitter.aspectMode = AspectRatioFitter.AspectMode.FitInParent;
                // Example: a 400 × 200 logo gives a ratio of 2, which keeps it at 2:1 inside its
                // parent.
                ratioFitter.aspectRatio = (float)myTexture.width / myTexture.height;
            }
        }
    }
}
