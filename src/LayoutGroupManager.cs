using UnityEngine;

/// <summary>
/// The area that DragItems move to while they are dragged.
/// </summary>
public class LayoutGroupManager : MonoBehaviour
{
}
