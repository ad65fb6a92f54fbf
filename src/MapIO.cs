/*
 * Dispatches messages from the map page. "exit" closes the browser, "location" starts the position
 * lookup on this object's Location component, and anything else is treated as a URL.
 */
using UnityEngine;

public class MapIO : MonoBehaviour
{
    public void OnMessageFromJS(string jsMessage)
    {
        if (jsMessage.Equals("exit"))
        {
            InAppBrowser.CloseBrowser();
        }
        else if (jsMessage.Equals("location"))
        {
            Location loc = GetComponent<Location>();
            StartCoroutine(loc.GetLocation());
        }
        else
        {
            // ShowMap.HandleChange opens this URL once the browser has closed.
            FindObjectOfType<ShowMap>()._openLink = true;
            FindObjectOfType<ShowMap>()._url = jsMessage;
            InAppBrowser.CloseBrowser();
        }
    }
}
