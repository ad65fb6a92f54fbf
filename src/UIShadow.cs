/*
 * Stretches this RectTransform to the diagonal length of another UI element and rotates it to the
 * diagonal's angle. Update reruns Start every frame, so the shadow follows any resizing.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
public class UIShadow : MonoBehaviour
{
    [SerializeField]
    RectTransform _uiElement;

    void Start()
    {
        // E.g. height 3 and width 4 give an angle of about 36.87 degrees and a diagonal of 5.
        float angle = Mathf.Atan(_uiElement.rect.height / _uiElement.rect.width);
        float diag = Mathf.Sqrt(_uiElement.rect.height * _uiElement.rect.height + _uiElement.rect.width * _uiElement.rect.width);
        RectTransform rect = GetComponent<RectTransform>();
        rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, diag);
        rect.rotation = Quaternion.Euler(0, 0, angle * Mathf.Rad2Deg);

    }

    private void Update()
    {
        Start();
    }
}
