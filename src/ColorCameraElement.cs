/*
 * Applies the scheme's colour to the camera background on Start and whenever UpdateColor is
 * called.
 */
using UnityEngine;

public class ColorCameraElement : ColorElement
{
    [SerializeField] private ColorScheme _colorScheme;

    // Use this for initialization
    void Start()
    {
        UpdateColor();
    }

    public override void UpdateColor()
    {
        Camera cam = GetComponent<Camera>();
        if (cam != null)
        {
            // Only red, green and blue come from the scheme; the camera's current alpha is kept.
            cam.backgroundColor = new Color(_colorScheme.color.r, _colorScheme.color.g, _colorScheme.color.b, cam.backgroundColor.a);
        }
    }
}
