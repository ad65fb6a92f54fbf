using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Holds DragItems; an item dropped on it becomes its child.
/// </summary>
public class DropArea : MonoBehaviour, IDropHandler
{
    public void Clear()
    {
        foreach (DragItem item in GetComponentsInChildren<DragItem>())
            Destroy(item.gameObject);
    }

    public void Add(DragItem item)
    {
        item.transform.SetParent(transform);
    }

    public void OnDrop(PointerEventData data)
    {
        DragItem item = data.pointerDrag != null ? data.pointerDrag.GetComponent<DragItem>() : null;
        if (item != null)
            Add(item);
    }
}
