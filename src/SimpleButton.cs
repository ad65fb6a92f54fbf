/*
 * Invokes a serialized UnityEvent on pointer click. Listeners can be set in the inspector or added
 * at runtime with AddCallback. Both methods are virtual so subclasses can add behavior around the
 * click.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class SimpleButton : MonoBehaviour, IPointerClickHandler
{
    [SerializeField]
    private SimpleCallback _callback = new SimpleCallback();

    public virtual void AddCallback(UnityAction callback)
    {
        _callback.AddListener(callback);
    }

    public virtual void OnPointerClick(PointerEventData data)
    {
        if(_callback != null)
            _callback.Invoke();
    }

    /// <summary>
    /// The [Serializable] subclass lets the event be shown and edited in the inspector.
    /// </summary>
    [System.Serializable]
    private class SimpleCallback : UnityEvent { }
}
