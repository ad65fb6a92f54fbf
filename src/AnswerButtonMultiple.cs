/*
 * Drives a toggle button for multiple-choice answers: Init sets its label and resets it, each
 * click flips the selected state, and the owning panel later reads IsClicked and GetName. The
 * label may live in a legacy Text child or a TextMeshPro child, and Init fills whichever of them
 * exist.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class AnswerButtonMultiple : MonoBehaviour, IPointerClickHandler
{
    [SerializeField] private Image _inactiveBackground;
    [SerializeField] private Image _activeBackground;

    private bool _clicked;
    private Text _text;
    private TextMeshProUGUI _textMesh;

    private void Awake()
    {
        _text = GetComponentInChildren<Text>();
        _textMesh = GetComponentInChildren<TextMeshProUGUI>();
    }

    public void Init(string text)
    {
        // Empty text hides the button instead of showing a blank answer, and the button is still
        // reset below.
        if (string.IsNullOrEmpty(text))
        {
            gameObject.SetActive(false);
        }
        else
        {
            if (_text != null)
            {
                _text.text = text;
            }
            if (_textMesh != null)
            {
                _textMesh.text = text;
            }
            gameObject.SetActive(true);
        }
        // Reset runs for hidden and shown buttons alike, so a reused button never keeps a
        // selection from the previous question.
        SetClicked(false);
    }

    public void OnPointerClick(PointerEventData data)
    {
        SetClicked(!_clicked);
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

    public string GetName()
    {
        // Text takes precedence over TextMeshPro when both exist; with neither, the name is an
        // empty string.
        if (_text != null)
        {
            return _text.text;
        }
        else if (_textMesh != null)
        {
            return _textMesh.text;
        }
        else
        {
            return string.Empty;
        }
    }
}
