/*
 * Reads the level table once from a CSV text asset and serves it through static accessors on a
 * single instance. Awake registers the first LevelLoader and parses the file, and each accessor
 * calls Init again, which returns at once after the first run. Every valid row becomes one Level
 * stored twice: in a list per category, indexed by the category column, and in a flat list in file
 * order.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


/// <summary>
/// Level-Datenstruktur
/// </summary>
public struct Level
{
    public int id;
    public string name;
    public int category;
    public string[] rankDescriptions;

    public Level(int id, string name, int category, string[] rankDescriptions)
    {
        this.name = name;
        this.id = id;
        this.category = category;
        this.rankDescriptions = rankDescriptions;
    }


}

/// <summary>
/// Lädt die Level-Daten aus einer CSV-Datei.
/// </summary>
public class LevelLoader : MonoBehaviour
{
    /// <summary>
    /// Every static accessor dereferences this, so an instance must have run Awake first.
    /// </summary>
    private static LevelLoader _instance = null;
    [SerializeField] private TextAsset _file;
    private bool _initialized = false;
    private List<List<Level>> _levelCategoryCollection = new List<List<Level>>();
    private List<Level> _levelCollection = new List<Level>();

    private void Awake()
    {
        // Duplikat vernichten
        if (_instance != null)
        {
            // Only this component is destroyed; its GameObject stays.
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

        // Als CSV in Listen parsen
        List<List<string>> data;
        CSVParser.Parse(_file.text, out data);
        // Rows are handled in file order, which fixes their positions in both lists.
        data.ForEach(AddListToCollection);

        // Daten sind (falls es geklappt hat) geladen und nutzbar...
        _initialized = true;
    }

    private void AddListToCollection(List<string> list)
    {
        // A row needs id, name and category; shorter rows and rows with a non-integer id or
        // category are skipped silently.
        if (list.Count < 3) return;

        // Kategorie muss ein int sein
        int category;
        if (!int.TryParse(list[2], out category)) return;

        int id;
        if (!int.TryParse(list[0], out id))
            return;

        // ranks
        int pos = 3;
        // Rank texts start at column 3 and missing columns leave nulls: with NumRanks 3 and a
        // 5-cell row, ranks 0 and 1 are set and rank 2 stays null.
        string[] ranks = new string[GameVariables.NumRanks];

        for (int i = 0; i < GameVariables.NumRanks; i++)
        {
            if (pos + i < list.Count)
                ranks[i] = list[pos + i];
        }

        // Grows the outer list up to the category: with 2 lists and category 4, empty lists 2, 3
        // and 4 are added, and gaps stay empty.
        while (_levelCategoryCollection.Count <= category)
        {
            _levelCategoryCollection.Add(new List<Level>());
        }

        _levelCategoryCollection[category].Add(
            new Level(
                id,
                list[1],
                category,
                ranks));

        // Both Level copies share the same ranks array.
        _levelCollection.Add(new Level(
          id,
          list[1],
          category,
          ranks));
    }

    /// <summary>
    /// Frage Alle Training-Category-Levels ab.
    /// </summary>
    public static List<Level> GetLevelsByCategory(int category)
    {
        return _instance.GetValuesByCategory(category);
    }
    private List<Level> GetValuesByCategory(int category)
    {
        Init();

        // Returns the stored list itself, so changes made by callers reach the cache; an unknown
        // category gets a fresh empty list.
        if (category >= 0 && category < _levelCategoryCollection.Count)
        {
            return _levelCategoryCollection[category];
        }
        else
        {
            return new List<Level>();
        }
    }

    public static Level GetLevelsByID(int id)
    {
        return _instance.GetValuesByID(id);
    }
    private Level GetValuesByID(int id)
    {
        Init();

        // Looks up by position in file order, not by the id column; out of range gives
        // default(Level) with a null name and null ranks.
        if (id >= 0 && id < _levelCollection.Count)
        {
            return _levelCollection[id];
        }
        else
        {
            return default(Level);
        }
    }
    public static int LevelCount
    {
        get
        {
            _instance.Init();
            return _instance._levelCollection.Count;
        }
    }
}
