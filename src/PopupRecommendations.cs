/*
 * Shows up to NumRecommendations links from two web requests. One is a category-filtered list of
 * guides and tools; the other is an event list for the device location, or "all" when there is no
 * location. Start creates the entry rows first, then starts both coroutines. Each successful
 * response goes through parseData, which shuffles the entries and fills rows with distinct http(s)
 * links. Once two responses have been parsed, filled rows are shown, empty rows are hidden, and
 * the "none found" text appears when no row has content. An error response is only logged and does
 * not count toward the two.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.Networking;

public class PopupRecommendations : Popup
{
    /// <summary>
    /// JsonUtility cannot parse a top-level JSON array, so parseData wraps each response in an
    /// object with this single field.
    /// </summary>
    [Serializable]
    public class LocationsArray
    {
        public List<tool> links;
    }

    [SerializeField]
    private RecEntry _prefabRecommendationEntry;
    [SerializeField]
    private Transform _entryList;
    [SerializeField]
    private GameObject _noneFoundText;

    /// <summary>
    /// Created once in Start and filled by both responses.
    /// </summary>
    private List<RecEntry> _buttons = new List<RecEntry>();
    private LocationsArray _data;

    /// <summary>
    /// Set by the first parsed response; _hasData2 is set by the second.
    /// </summary>
    private bool _hasData1;
    /// <summary>
    /// "all", or "latitude_longitude_100" once a location fix is available.
    /// </summary>
    private string _urlLocation;

    private bool _hasData2;

    private void Start()
    {
        // The location service is started here so GetLocation can wait for it, and it is stopped
        // again in OnDisable.
        Input.location.Start();
        _hasData1 = false;
        _hasData2 = false;
        for (int i = 0; i < GameVariables.NumRecommendations; i++)
            _buttons.Add(Instantiate(_prefabRecommendationEntry, _entryList));
        _noneFoundText.SetActive(false);


        // The two requests run at the same time, so either response may be parsed first.
        StartCoroutine(GetData(parseData, handleError, LevelLoader.GetLevelsByID(GameState.CurrentLevelID).category));
        StartCoroutine(GetLocation(CallLocationData));
    }

    private void OnDisable()
    {
        Input.location.Stop();
    }

    private void CallLocationData()
    {
        StartCoroutine(GetLocationData(parseData, handleError, _urlLocation));
    }

    /// <summary>
    /// Every path sets _urlLocation and calls the callback exactly once. It waits up to 20
    /// one-second polls while the service initializes, and falls back to "all" when location is
    /// disabled, still initializing or failed.
    /// </summary>
    public IEnumerator GetLocation(Action callback)
    {
        _urlLocation = "all";
        if (!Input.location.isEnabledByUser)
        {
            callback();
            yield break;
        }

        int maxWait = 20;
        while (Input.location.status == LocationServiceStatus.Initializing && maxWait > 0)
        {
            yield return new WaitForSeconds(1);
            maxWait--;
        }
        if (Input.location.status == LocationServiceStatus.Initializing)
        {
            callback();
            yield break;
        }

        if (Input.location.status == LocationServiceStatus.Failed)
        {
            callback();
            yield break;
        }

        // Path segment of latitude, longitude and 100, joined by underscores, with a decimal point
        // whatever the device's culture.
        _urlLocation = Input.location.lastData.latitude.ToString(CultureInfo.InvariantCulture) + "_" +
            Input.location.lastData.longitude.ToString(CultureInfo.InvariantCulture) + "_100";
        callback();
    }

    private void parseData(string data)
    {
        // Wraps the body, e.g. "[{...}]" becomes "{ \"links\" : [{...}]}".
        data = data.Insert(0, "{ \"links\" : ");
        data += "}";
        _data = JsonUtility.FromJson<LocationsArray>(data);
        List<string> links = new List<string>();

        int buttonIndex = 0;
        // rnd gives the order in which the links are visited.
        int[] rnd = Utilities.RandomRangeArray(0, _data.links.Count);

        for (int i = 0; i < _data.links.Count && buttonIndex < GameVariables.NumRecommendations; i++)
        {
            tool t = _data.links[rnd[i]];
            // Only absolute http or https links longer than three characters are used.
            if (t.link.Length > 3 && IsWebLink(t.link))
            {
                bool alreadyExists = false;
                foreach (string s in links)
                {
                    if (t.link.Contains(s))
                        alreadyExists = true;
                }
                if (!alreadyExists)
                {
                    // The first response fills rows outright. The second overwrites each row with
                    // probability 0.5, which mixes both sources. The row index still advances when
                    // a row is kept.
                    if (!_hasData1)
                        _buttons[buttonIndex].Init(t.title, t.link, t.description);
                    else if (UnityEngine.Random.value < 0.5f)
                        _buttons[buttonIndex].Init(t.title, t.link, t.description);
                    links.Add(t.link);
                    buttonIndex++;
                }
            }
        }

        if (!_hasData1)
            _hasData1 = true;
        else
            _hasData2 = true;

        // Rows are revealed only after both responses. ShowContent hides rows that were never
        // initialized and reports the ones it shows.
        if (_hasData1 && _hasData2)
        {
            int buttonCount = 0;
            for (int i = 0; i < _buttons.Count; i++)
            {
                if (_buttons[i].ShowContent())
                    buttonCount++;
            }
            _noneFoundText.SetActive(buttonCount == 0);
        }
    }

    private void handleError(string error)
    {
        Debug.Log(error);
    }

    private static bool IsWebLink(string link)
    {
        Uri uri;
        return Uri.TryCreate(link, UriKind.Absolute, out uri)
            && (uri.Scheme == Uri.UriSchemeHttps || uri.Scheme == Uri.UriSchemeHttp);
    }
    
    /// <summary>
    /// filterIndex 1 or 2 appends a fixed id to the URL; any other value requests the unfiltered
    /// list.
    /// </summary>
    IEnumerator GetData(Action<string> successCallback, Action<string> errorCallback, int filterIndex)
    {
        string url = "https://www.recommendations.example/json/all/guides_tools/";
        if (filterIndex == 1)
            url += "282";
        if (filterIndex == 2)
            url += "283";

        using (UnityWebRequest www = UnityWebRequest.Get(url))
        {
            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                // The error callback receives the response body, not the error description.
                errorCallback(www.downloadHandler.text);
            }
            else
            {
                successCallback(www.downloadHandler.text);
            }
        }
    }

    IEnumerator GetLocationData(Action<string> successCallback, Action<string> errorCallback, string urlLocation)
    {
        // The location segment from GetLocation becomes part of the path.
        string url = "https://www.recommendations.example/json/" + urlLocation + "/event/";
        
        using (UnityWebRequest www = UnityWebRequest.Get(url))
        {
            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                errorCallback(www.downloadHandler.text);
            }
            else
            {
                successCallback(www.downloadHandler.text);
            }
        }
    }
}
