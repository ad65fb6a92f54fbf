using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Klasse zur simplen übersetzung von Textwerten.
/// </summary>
public class StringLoader : MonoBehaviour
{
    private static StringLoader _instance = null;
    [SerializeField] private TextAsset _file;
    private Dictionary<string, string> _textCollection;
    private bool _initialized = false;

    private void Awake()
    {
        // Duplikat vernichten
        if (_instance != null)
        {
            Destroy(this);
            return;
        }
        else
        {
            _instance = this;
        }

        Init();
    }
    private void Init()
    {
        // Falls bereits Geladen: Diese Methode hier abbrechen
        if (_initialized)
        {
            return;
        }

        // Als CSV in ein Dictionary parsen
        CSVParser.Parse(_file.text, out _textCollection);

        // Dictionary ist (falls es geklappt hat) geladen und nutzbar...
        _initialized = true;
    }

    /// <summary>
    /// Frage eine Lokalisierung von einem String ab.
    /// </summary>
    /// <param name="key">ID des Wertes. Ist er nicht vorhanden, wird der Schlüssel selbst zurückgegeben.</param>
    public static string GetString(string key)
    {
        return _instance.GetValue(key);
    }
    /// <summary>
    /// Keys are matched lower-cased and trimmed; the file's keys must be stored that way too.
    /// </summary>
    private string GetValue(string key)
    {
        Init();

        // A null key would throw here.
        string textID = key.ToLower().Trim();

        // Wert im Dictionary vorhanden?
        if (!string.IsNullOrEmpty(textID) && _textCollection.ContainsKey(textID))
        {
            return _textCollection[textID];
        }
        else
        {
            // An unknown key returns the original, untrimmed key so missing texts remain visible.
            return key;
        }
    }
}
