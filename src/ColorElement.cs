using UnityEngine;

/// <summary>
/// All elements that change color when pressed inherit from this class
/// </summary>
public abstract class ColorElement : MonoBehaviour
{
    /// <summary>
    /// Select current color scheme
    /// </summary>
    public abstract void UpdateColor();
}
