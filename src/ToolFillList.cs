/*
 * Fills a list with tool entries fetched as JSON from a web service. Start puts three audience
 * options into the dropdown and loads the unfiltered list, and choosing an option reloads it with
 * a filter. GetData builds the URL, shows the loading image during the request and hands the body
 * to parseData or handleError. parseData creates one ToolEntry prefab per usable link under this
 * transform.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.Networking;
using System;

public class ToolFillList : MonoBehaviour
{
    [SerializeField] private RectTransform _loadingAnimation;
    [SerializeField] private GameObject _prefab;
    [SerializeField] private Dropdown _select;
    private List<string> _categories;
    private LocationsArray _data;

    [Serializable]
    public class LocationsArray
    {
        /// <summary>
        /// Named links so that it matches the key parseData wraps around the reply.
        /// </summary>
        public List<tool> links;
    }

    // Use this for initialization
    void Start()
    {
        _categories = new List<string>();
        _categories.Add("Für Alle");
        _categories.Add("Für Mitarbeiter");
        _categories.Add("Für Führungspositionen");

        _select.ClearOptions();
        _select.AddOptions(_categories);

        StartCoroutine(GetData(parseData, handleError));
    }

    private void Update()
    {
        // Turns the loading image 180 degrees per second around z, whether it is visible or not.
        _loadingAnimation.Rotate(new Vector3(0f, 0f, 180f) * Time.deltaTime);
    }

    /// <summary>
    /// Old entries are destroyed and a running request is stopped before the reload, so the list is
    /// empty while the request runs.
    /// </summary>
    public void OnSelectCategory(int i)
    {
        StopAllCoroutines();
        // alte Einträge entfernen
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }

        StartCoroutine(GetData(parseData, handleError, i));
    }

    private void parseData(string data)
    {
        // JsonUtility cannot read a top-level array, so a reply "[...]" becomes { "links" : [...]}
        // before parsing.
        data = data.Insert(0, "{ \"links\" : ");
        data = data + "}";
        Debug.Log(data);

        _data = JsonUtility.FromJson<LocationsArray>(data);

        List<string> links = new List<string>();

        foreach (var entry in _data.links)
        {
            // Links of three characters or fewer are skipped.
            if (entry.link.Length <= 3)
            {
                continue;
            }

            bool contains = false;
            // Skips an entry whose link contains any link already shown: after "a.org/x", a later
            // "a.org/x/y" is dropped.
            foreach (var url in links)
            {
                if (entry.link.Contains(url))
                {
                    contains = true;
                }
            }

            if (contains)
            {
                continue;
            }

            GameObject obj = Instantiate(_prefab, transform);

            obj.GetComponent<ToolEntry>().Init(entry);

            links.Add(entry.link);
        }
    }

    private void handleError(string error)
    {
        Debug.Log(error);
    }

    private IEnumerator GetData(Action<string> successCallback, Action<string> errorCallback, int filterIndex = -1)
    {
        // zeige animation
        _loadingAnimation.GetComponent<CanvasGroup>().alpha = 1f;

        string url = "https://www.tools-portal.example/json/all/guides_tools/";
        string extra = string.Empty;

        // Index -1 (from Start) and index 0 request both values, while 1 and 2 request one each;
        // any other index adds nothing and requests the base URL.
        if (filterIndex <= 0)
        {
            extra = "282,283";
        }

        if (filterIndex == 1)
        {
            extra = "282";
        }

        if (filterIndex == 2)
        {
            extra = "283";
        }

        url += extra;

        using (UnityWebRequest www = UnityWebRequest.Get(url))
        {
            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                errorCallback(www.downloadHandler.text);

                _loadingAnimation.GetComponent<CanvasGroup>().alpha = 0f;
            }
            else
            {
                successCallback(www.downloadHandler.text);

                // verstecke animation
                _loadingAnimation.GetComponent<CanvasGroup>().alpha = 0f;
            }
        }
    }
}
