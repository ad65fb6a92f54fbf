/*
 * A recommendation row that spins a loading icon until ShowContent is called. Init stores the
 * title, link and description and marks the row initialized. ShowContent then either reveals the
 * content and wires the button to open the link, or hides the whole row if Init never ran.
 * OpenLink reports the link to Tracking and opens it in an in-app browser with fixed colors,
 * margins and font sizes.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RecEntry : MonoBehaviour
{
    [SerializeField]
    private Button _button;
    [SerializeField]
    private TextMeshProUGUI _title;
    [SerializeField]
    private TextMeshProUGUI _text;
    [SerializeField]
    private RectTransform _loadingAnimation;
    [SerializeField]
    private GameObject _content;

    private string _name;
    private string _url;
    private bool _initialized;

    public void Start()
    {
        _content.SetActive(false);
    }

    public void Init(string name, string url, string description)
    {
        _name = name;
        _url = url;

        _title.text = _name;
        _text.text = description;

        _initialized = true;
    }

    public bool ShowContent()
    {
        if (_initialized)
        {
            // The listener is added here rather than in Init, so only rows that are shown get a
            // click action.
            _button.onClick.AddListener(OpenLink);
            _loadingAnimation.gameObject.SetActive(false);
            _content.SetActive(true);
            return true;
        }
        // Deactivates the whole row, not just its content.
        gameObject.SetActive(false);
        return false;
    }

    private void Update()
    {
        // Turns 180 degrees per second, which is a full turn every two seconds.
        _loadingAnimation.Rotate(0, 0, 180 * Time.deltaTime);
    }

    private void OpenLink()
    {
        Debug.Log("Open URL: " + _url);
        Tracking.OpenTool(_url);

        InAppBrowser.DisplayOptions options = new InAppBrowser.DisplayOptions();
        options.displayURLAsPageTitle = false;
        options.backButtonText = "< zurück";
        options.pageTitle = string.Empty;
        options.barBackgroundColor = "#003366";
        options.textColor = "#FFFFFF";
        options.browserBackgroundColor = "#FFFFFF";
        options.loadingIndicatorColor = "#D64F17";
        options.titleFontSize = "12";
        options.backButtonFontSize = "22";
        options.backButtonLeftRightMargin = "20";
        options.titleLeftRightPadding = "20";
        InAppBrowser.OpenURL(_url, options);
    }
}
