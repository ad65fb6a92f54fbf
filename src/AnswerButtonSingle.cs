/*
 * Radio-style answer button: clicking one deselects the other AnswerButtonSingle components found
 * under the same parent at Start, and clicking an already selected button keeps it selected.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AnswerButtonSingle : MonoBehaviour, IPointerClickHandler
{
    [SerializeField] private Image _inactiveBackground;
    [SerializeField] private Image _activeBackground;

    private bool _clicked;
    private AnswerButtonSingle[] _allButtons;

    private void Start()
    {
        // The parent's descendants include this button itself, which OnPointerClick skips so it
        // can then select itself.
        _allButtons = transform.parent.GetComponentsInChildren<AnswerButtonSingle>();
    }

    public void Init()
    {
        SetClicked(false);
    }

    public void OnPointerClick(PointerEventData data)
    {
        foreach (AnswerButtonSingle button in _allButtons)
        {
            if (button != this)
            {
                button.SetClicked(false);
            }
        }
        SetClicked(true);
    }
    
    private void SetClicked(bool value)
    {
        _clicked = value;
        _inactiveBackground.enabled = !value;
        _activeBackground.enabled = value;
    }

    public bool IsClicked()
    {
        return _clicked;
    }
}
