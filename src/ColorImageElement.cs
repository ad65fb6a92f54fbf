/*
 * Applies the scheme's colour to the Image on this object on Start and whenever UpdateColor is
 * called.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorImageElement : ColorElement
{
    [SerializeField] private ColorScheme _colorScheme;

    // Use this for initialization
    void Start()
    {
        UpdateColor();
    }

    public override void UpdateColor()
    {
        Image image = GetComponent<Image>();
        if (image != null)
        {
            // Only red, green and blue come from the scheme; the image's current alpha is kept.
            image.color = new Color(_colorScheme.color.r, _colorScheme.color.g, _colorScheme.color.b, image.color.a);
        }
    }
}
