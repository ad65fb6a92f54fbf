using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Popup with a text and an OK and a cancel button; a button runs its callback, then closes the popup.
/// </summary>
public class Popup : MonoBehaviour
{
    [SerializeField] private Text _text;
    [SerializeField] private SimpleButton _okButton;
    [SerializeField] private SimpleButton _cancelButton;
    [SerializeField] private Text _okText;
    [SerializeField] private Text _cancelText;

    private UnityAction _okCallback;
    private UnityAction _cancelCallback;
    private bool _closeOnClick = true;

    private void Awake()
    {
        // Wired here, so that a popup without Init closes on either button.
        if (_okButton) _okButton.AddCallback(() => Click(_okCallback));
        if (_cancelButton) _cancelButton.AddCallback(() => Click(_cancelCallback));
    }

    /// <summary>
    /// Only the OK button is shown.
    /// </summary>
    public void Init(string text, string ok, UnityAction okCallback)
    {
        Init(text, string.Empty, ok, null, okCallback);
        if (_cancelButton) _cancelButton.gameObject.SetActive(false);
    }

    public void Init(string text, string cancel, string ok, UnityAction cancelCallback, UnityAction okCallback)
    {
        _text.text = text;
        if (_okText) _okText.text = ok;
        if (_cancelText) _cancelText.text = cancel;
        _okCallback = okCallback;
        _cancelCallback = cancelCallback;
    }

    /// <summary>
    /// Keep the popup open after a click (e.g. when the callback loads another scene).
    /// </summary>
    public void CloseOnClick(bool value)
    {
        _closeOnClick = value;
    }

    public SimpleButton GetCancelButton()
    {
        return _cancelButton;
    }

    private void Click(UnityAction callback)
    {
        if (callback != null)
            callback();
        if (_closeOnClick)
            Destroy(gameObject);
    }
}
