using UnityEngine;

/// <summary>
/// Places its items left to right and starts a new row where its own width would be passed.
/// </summary>
public class FlowGridLayout : MonoBehaviour
{
    [SerializeField] private Vector2 _spacing;

    private float _x;
    private float _y;
    private float _rowHeight;

    public void AddItem(RectTransform item)
    {
        item.SetParent(transform);
        // An item wider than the layout still gets a row of its own, not an empty one before it.
        if (_x > 0 && _x + item.rect.width > GetComponent<RectTransform>().rect.width)
            AddLinebreak();
        item.anchoredPosition = new Vector2(_x, -_y);
        _x += item.rect.width + _spacing.x;
        _rowHeight = Mathf.Max(_rowHeight, item.rect.height);
    }

    public void AddLinebreak()
    {
        _y += _rowHeight + _spacing.y;
        _x = 0;
        _rowHeight = 0;
    }

    public void Clear()
    {
        foreach (Transform child in transform)
            Destroy(child.gameObject);
        _x = _y = _rowHeight = 0;
    }
}
