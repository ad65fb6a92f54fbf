using UnityEngine;
using System.Collections.Generic;
using System;

public enum QuestionType { MULTIPLE, YESNO, DRAGDROP, SLIDER, CLOZE, NONE }

public struct Question
{
    public string text;             // Frage an den Spieler
    public string info;             // Informationstext
    public QuestionType type;       // Multiple-Choice / Drag&Drop
    public List<string> options;      // Antwortmöglichkeiten
    public List<int> solutions;       // Richtige Lösungen
    public Question(string text, string info, QuestionType type, List<string> options, List<int> solutions)
    {
        this.text = text;
        this.info = info;
        this.type = type;
        this.options = options;
        this.solutions = solutions;
    }

}

/// <summary>
/// Lädt die Fragen der Level aus CSV-Dateien.
/// </summary>
public class QuestionLoader : MonoBehaviour
{
    private static QuestionLoader _instance = null;
    [SerializeField] private TextAsset[] _files;
    private bool _initialized = false;
    private List<List<Question>> _questionCollection = new List<List<Question>>();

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
    /// <summary>
    /// All files are merged into one collection; a later row with the same level and index replaces
    /// an earlier one.
    /// </summary>
    private void Init()
    {
        // Falls bereits Geladen: Diese Methode hier abbrechen
        if (_initialized)
        {
            return;
        }

        // Als CSV in Listen parsen
        List<List<string>> data;

        foreach (TextAsset file in _files)
        {
            CSVParser.Parse(file.text, out data);
            data.ForEach(AddListToCollection);
        }

        // Daten sind (falls es geklappt hat) geladen und nutzbar...
        _initialized = true;
    }

    private void AddListToCollection(List<string> list)
    {
        // Expected columns: level, question index, question text, info text, type, then answers
        // from index 5.
        if (list.Count < 5) return;

        // Level ist die erste spalte. Muss ein Integer sein.
        int level;
        if (!int.TryParse(list[0], out level)) return;

        // Fragen-Index ist die 2. Spalte. Muss ein Integer sein.
        int fragenIndex;
        if (!int.TryParse(list[1], out fragenIndex)) return;

        // Die Texte sind in Spalte 3 und 4.
        string frageText = list[2];
        string infoText = list[3];

        // Der Typ ist in Spalte 5 und muss ein Wert im enum-QuestionType sein
        if (!Enum.IsDefined(typeof(QuestionType), list[4]))
        {
            Debug.LogError("Could not parse: " + list[4] + " as a question type");
            return;
        }
        QuestionType type = (QuestionType)Enum.Parse(typeof(QuestionType), list[4], true);

        // Für jedes Level eine Liste anlegen
        while (_questionCollection.Count <= level)
        {
            _questionCollection.Add(new List<Question>());
        }

        // variablen für die Fragemodelldaten
        List<string> options = new List<string>();
        List<int> solutions = new List<int>();

        // Ab Spalte 6 folgen die Antworten
        int antwortenVon = 5;

        switch (type)
        {
            case QuestionType.MULTIPLE:
            case QuestionType.DRAGDROP:
                // Antworten als string einlesen und Lösungen als ints
                for (int i = antwortenVon; i < list.Count; i++)
                {
                    if (String.IsNullOrEmpty(list[i]))
                    {
                        continue;
                    }

                    // Spalten mit geradem Index enthalten die Lösungen
                    if (i % 2 == 0)
                    {
                        int value;
                        // A non-numeric solution cell drops the whole question.
                        if (!int.TryParse(list[i], out value)) return;
                        solutions.Add(value);
                    }
                    else if (type == QuestionType.MULTIPLE)
                    {
                        options.Add(list[i]);
                    }
                    else
                    {
                        // Drag-and-drop, slider and cloze texts have soft hyphens removed.
                        options.Add(list[i].Replace("\u00AD", string.Empty));
                    }
                }
                break;
            case QuestionType.YESNO:
                int ja;
                // Yes/no and slider rows need column index 5; a shorter row is dropped.
                if (list.Count <= antwortenVon || !int.TryParse(list[antwortenVon], out ja)) return;
                solutions.Add(ja);
                break;
            case QuestionType.SLIDER:
                int sliderWert;
                if (list.Count <= antwortenVon || !int.TryParse(list[antwortenVon], out sliderWert)) return;
                solutions.Add(sliderWert);
                // Slider options follow the solution value without skipping empty cells.
                for (int i = antwortenVon + 1; i < list.Count; i++)
                {
                    options.Add(list[i].Replace("\u00AD", string.Empty));
                }
                break;
            case QuestionType.CLOZE:
                // Antworten als string einlesen
                for (int i = antwortenVon; i < list.Count; i++)
                {
                    if (String.IsNullOrEmpty(list[i]))
                    {
                        continue;
                    }

                    options.Add(list[i].Replace("\u00AD", string.Empty));
                }
                break;
            default:
                break;
        }

        // fehlende Fragen mit einem Platzhalter-Wert auffüllen
        while (_questionCollection[level].Count <= fragenIndex)
        {
            _questionCollection[level].Add(new Question(String.Empty, String.Empty, QuestionType.NONE, null, null));
        }

        // Die Frage ins Modell einhängen
        _questionCollection[level][fragenIndex] = new Question(frageText, infoText, type, options, solutions);
    }

    /// <summary>
    /// Frage alle Fragen eines Levels ab.
    /// </summary>
    /// <param name="level">ID des Levels</param>
    public static List<Question> GetQuestions(int level)
    {
        return _instance.GetValue(level);
    }
    private List<Question> GetValue(int level)
    {
        Init();

        if (level >= 0 && level < _questionCollection.Count)
        {
            return _questionCollection[level];
        }
        else
        {
            return new List<Question>();
        }
    }

}
