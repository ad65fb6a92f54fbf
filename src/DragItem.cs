using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Answer item: while dragged a child of the drag area; dropped on a DropArea it is that area's,
/// else it goes back where it came from.
/// </summary>
public class DragItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    [SerializeField] private Text _text;

    private LayoutGroupManager _dragArea;
    private Transform _oldParent;
    private int _index;

    /// <summary>
    /// The answer index the question manager checks.
    /// </summary>
    public int Index
    {
        get { return _index; }
    }

    public void Init(string text, LayoutGroupManager dragArea, int index)
    {
        _text.text = text;
        _dragArea = dragArea;
        _index = index;
    }

    public string GetName()
    {
        return _text.text;
    }

    public void OnBeginDrag(PointerEventData data)
    {
        _oldParent = transform.parent;
        transform.SetParent(_dragArea.transform);
    }

    public void OnDrag(PointerEventData data)
    {
        GetComponent<RectTransform>().anchoredPosition = data.position;
    }

    public void OnEndDrag(PointerEventData data)
    {
        // Not dropped on a DropArea: back to the old parent.
        if (transform.parent == _dragArea.transform)
            transform.SetParent(_oldParent);
    }
}
