/*
 * Sets the scheme's colour on the Text and/or the TextMeshProUGUI on this object, on Start and on
 * each UpdateColor.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ColorTextElement : ColorElement
{
    [SerializeField] private ColorScheme _colorScheme;

    // Use this for initialization
    void Start()
    {
        UpdateColor();
    }

    public override void UpdateColor()
    {
        Text text = GetComponent<Text>();
        if (text != null)
        {
            // Unlike the image and camera elements, this takes the scheme's alpha over as well.
            text.color = _colorScheme.color;
        }
        TextMeshProUGUI textMesh = GetComponent<TextMeshProUGUI>();
        if (textMesh != null)
        {
            textMesh.color = _colorScheme.color;
        }
    }
}
