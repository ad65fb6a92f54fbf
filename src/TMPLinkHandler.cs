/*
 * When the text is clicked, finds the TextMeshPro link tag under the pointer and opens that link's
 * ID as a URL.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

public class TMPLinkHandler : MonoBehaviour, IPointerClickHandler
{
    private TextMeshProUGUI _text;

    void Start()
    {
        _text = GetComponent<TextMeshProUGUI>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        TriggerLinkAtPosition(eventData.position);
    }

    private void TriggerLinkAtPosition(Vector2 position)
    {
        // Passing a null camera matches a screen-space overlay canvas. A result of -1 means no
        // link is under the point, and the click is ignored.
        int linkIndex = TMP_TextUtilities.FindIntersectingLink(_text, position, null);
        if (linkIndex != -1)
        {
            TMP_LinkInfo linkInfo = _text.textInfo.linkInfo[linkIndex];

            Application.OpenURL(linkInfo.GetLinkID());
        }
    }
}
