using UnityEngine;
using TMPro;

/// <summary>
/// Class managing the info screen
/// </summary>
public class InfoScreen : MonoBehaviour
{
    /// <summary>
    /// Text box with short description
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI _textContainer;

    /// <summary>
    /// Start is called before the first frame update
    /// </summary>
    void Start()
    {
        _textContainer.text = string.Format(StringLoader.GetString(GameConstants.StringInfo), Application.version);
    }
}
