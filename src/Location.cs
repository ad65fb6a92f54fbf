/*
 * Reports the device position to the in-app browser's JavaScript. Start begins the location
 * service, and the GetLocation coroutine waits for it and then calls either error(...) or
 * getLocation(lat,lon) through InAppBrowser.ExecuteJS. OnDisable stops the service.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;

public class Location : MonoBehaviour
{
    public void Start()
    {
        Input.location.Start();
    }

    public IEnumerator GetLocation()
    {
        // If the user has disabled location access, the page gets only the error and no polling
        // happens.
        if (!Input.location.isEnabledByUser)
        {
            InAppBrowser.ExecuteJS("error(\"Location-Service ist deaktiviert\");");
            yield break;
        }

        // Polls once a second, so the wait lasts at most about 20 seconds before giving up.
        int maxWait = 20;
        while (Input.location.status == LocationServiceStatus.Initializing && maxWait > 0)
        {
            yield return new WaitForSeconds(1);
            maxWait--;
        }

        // Still initialising after all 20 polls: the service does not answer.
        if (Input.location.status == LocationServiceStatus.Initializing)
        {
            InAppBrowser.ExecuteJS("error(\"Location-Service reagiert nicht\");");
            yield break;
        }

        if (Input.location.status == LocationServiceStatus.Failed)
        {
            InAppBrowser.ExecuteJS("error(\"Location-Service konnte Ihren Ort nicht bestimmen\");");
            yield break;
        }

        // Coordinates with a decimal point whatever the device's culture, as JavaScript reads them.
        InAppBrowser.ExecuteJS("getLocation(" + Input.location.lastData.latitude.ToString(CultureInfo.InvariantCulture) + "," +
            Input.location.lastData.longitude.ToString(CultureInfo.InvariantCulture) + ");");
    }

    public void OnDisable()
    {
        Input.location.Stop();
    }
}
