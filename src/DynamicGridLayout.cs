/*
 * Resizes the cells of the GridLayoutGroup on every GUI event so that two columns fill the
 * parent's width.
 */
using UnityEngine;
using UnityEngine.UI;

public class DynamicGridLayout : MonoBehaviour
{
    private void OnGUI()
    {
        Adjust();
    }
    private void Adjust()
    {
        float parentWidth = transform.parent.GetComponent<RectTransform>().rect.width;

        // variable LayouGroup
        GridLayoutGroup group = GetComponent<GridLayoutGroup>();

        // Example: a parent 800 wide, padding 20 on each side and spacing 40 give 760 / 2 − 20 =
        // 360 wide, and a height of 360 × 0.5263158 + 50 ≈ 239.5.
        float width = (parentWidth - group.padding.left - group.padding.right) / 2 - group.spacing.x / 2;


        // das besste Seitenverhältnis für Buttons: 

        // width * x    > x   || * 0,5263158

        float height = width * 0.5263158f + 50f;
        group.cellSize = new Vector2(width, height);
    }
}
