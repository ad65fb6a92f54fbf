// Stand-in for the InAppBrowser plug-in (the plug-in is not available here; no web view): remembers the opened page and prints what it is asked; the host plays the page's side.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Events;

public static class InAppBrowser
{
    [Serializable]
    public class DisplayOptions
    {
        public bool displayURLAsPageTitle = true, hidesTopBar;
        public string backButtonText, pageTitle, barBackgroundColor, textColor, browserBackgroundColor, loadingIndicatorColor,
            titleFontSize, backButtonFontSize, backButtonLeftRightMargin, titleLeftRightPadding;
    }

    /// Address of the open page (a file:// URL for a local file); null while the browser is closed.
    public static string OpenedURL { get; set; }

    public static void OpenURL(string URL, DisplayOptions displayOptions)
    {
        OpenedURL = URL;
        Console.WriteLine("[InAppBrowser] OpenURL " + URL);
    }

    /// filePath is under StreamingAssets; when missing, says so and opens anyway (as an error page would).
    public static void OpenLocalFile(string filePath, DisplayOptions displayOptions)
    {
        string path = Path.GetFullPath(Path.Combine(Application.streamingAssetsPath, filePath.TrimStart('/', '\\')));
        if (!File.Exists(path)) Console.WriteLine("[InAppBrowser] missing " + path);
        OpenURL(new Uri(path).AbsoluteUri, displayOptions);
    }

    public static bool IsInAppBrowserOpened() => OpenedURL != null;

    public static void CloseBrowser()
    {
        if (OpenedURL == null) return;
        OpenedURL = null;
        Console.WriteLine("[InAppBrowser] CloseBrowser");
        InAppBrowserBridge bridge = UnityEngine.Object.FindObjectOfType<InAppBrowserBridge>();
        if (bridge != null) bridge.onBrowserClosed.Invoke();
    }

    public static void ExecuteJS(string JSCommand) => Console.WriteLine("[InAppBrowser] ExecuteJS " + JSCommand);

    /// Host side: the open page sends a message to the game (InAppBrowserBridge.onJSCallback).
    public static void SendJSMessage(string message)
    {
        if (OpenedURL == null) { Console.WriteLine("[InAppBrowser] no page is open"); return; }
        InAppBrowserBridge bridge = UnityEngine.Object.FindObjectOfType<InAppBrowserBridge>();
        if (bridge != null) bridge.onJSCallback.Invoke(message);
    }
}

public class InAppBrowserBridge : MonoBehaviour
{
    [Serializable] public class BrowserJSCallback : UnityEvent<string> { }
    [Serializable] public class BrowserClosedCallback : UnityEvent { }
    public BrowserJSCallback onJSCallback = new BrowserJSCallback();
    public BrowserClosedCallback onBrowserClosed = new BrowserClosedCallback();
}
