/*
 * Passes pointer events on to every ColorButtonElement found under this object in Start. Entering
 * or pressing switches them to the pressed colour, and leaving or releasing switches them back, so
 * releasing while the pointer still hovers already shows the normal colour again.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ColorButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
{
    private ColorButtonElement[] _colorChangers;

    // Use this for initialization
    void Start()
    {
        // Collected once: GetComponentsInChildren includes this object itself but skips inactive
        // children, and elements added later are not picked up.
        _colorChangers = GetComponentsInChildren<ColorButtonElement>();
    }

    public void OnPointerEnter(PointerEventData data)
    {
        foreach (ColorButtonElement colorChanger in _colorChangers)
        {
            colorChanger.SetActive();
        }
    }

    public void OnPointerExit(PointerEventData data)
    {
        foreach (ColorButtonElement colorChanger in _colorChangers)
        {
            colorChanger.SetInactive();
        }
    }

    public void OnPointerDown(PointerEventData data)
    {
        foreach (ColorButtonElement colorChanger in _colorChangers)
        {
            colorChanger.SetActive();
        }
    }

    public void OnPointerUp(PointerEventData data)
    {
        foreach (ColorButtonElement colorChanger in _colorChangers)
        {
            colorChanger.SetInactive();
        }
    }
}
