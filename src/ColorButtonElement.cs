/*
 * Colours whichever of Text, TextMeshProUGUI and Image sit on this object from a
 * ButtonColorScheme. SetActive uses the down colour, while SetInactive and UpdateColor use the up
 * colour.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ColorButtonElement : ColorElement
{
    [SerializeField] private ButtonColorScheme _colorScheme;

    // Komponenten
    private Text _text;
    private TextMeshProUGUI _textMesh;
    private Image _image;

    // Use this for initialization
    void Start()
    {
        // Cached for SetColor; until Start has run these are null, so SetActive and SetInactive
        // then change nothing.
        _text = GetComponent<Text>();
        _textMesh = GetComponent<TextMeshProUGUI>();
        _image = GetComponent<Image>();
    }

    public void SetActive()
    {
        SetColor(_colorScheme.down.color);
    }
    public void SetInactive()
    {
        SetColor(_colorScheme.up.color);
    }

    private void SetColor(Color color)
    {
        if (_text != null)
        {
            _text.color = color;
        }
        if (_textMesh != null)
        {
            _textMesh.color = color;
        }
        if (_image != null)
        {
            _image.color = color;
        }
    }

    public override void UpdateColor()
    {
        // Looks the components up afresh instead of using the cached fields, so this also works
        // before Start has run.
        Text text = GetComponent<Text>();
        TextMeshProUGUI textMesh = GetComponent<TextMeshProUGUI>();
        Image image = GetComponent<Image>();

        if (text != null)
        {
            text.color = _colorScheme.up.color;
        }
        if (textMesh != null)
        {
            textMesh.color = _colorScheme.up.color;
        }
        if (image != null)
        {
            image.color = _colorScheme.up.color;
        }
    }
}
