/*
 * The first instance to wake becomes a static reference, and later instances remove this
 * component. ShowPopup instantiates the stored popup through that reference and, when a callback
 * is given, adds it to the popup's cancel button.
 */
using UnityEngine;
using UnityEngine.Events;

public class TrophyPopupHandler : MonoBehaviour
{
    [SerializeField]
    GameObject _popup;
    static TrophyPopupHandler _instance = null;

    void Awake()
    {
        if(_instance != null)
        {
            // Destroys only this component; its GameObject stays.
            Destroy(this);
            return;
        }
        _instance = this;
    }

    public static void ShowPopup(UnityAction onSuccess = null)
    {
        // Needs an instance to have run Awake first, since _instance is read here.
        GameObject popup = Instantiate(_instance._popup);
        if(onSuccess != null)
        {
            SimpleButton cancelButton = popup.GetComponentInChildren<Popup>().GetCancelButton().GetComponent<SimpleButton>();
            cancelButton.AddCallback(onSuccess);
        }
    }
    
}
