using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.Analytics;


/// <summary>
/// Thin wrappers over Unity Analytics custom events; each call sends one event and the result is
/// not checked.
/// </summary>
public class Tracking
{

    /// <summary>
    /// Methode um die Ergebnisse eines Quiz (bzw. einer Spielrunde) zu speichern.
    /// </summary>
    /// <param name="levelNum">ID des gespielten Levels (ID 1 wird an Position 0 gespeichtert).</param>
    /// <param name="questionNum">ID der Fragen innerhalb des gespielten Levels (Startet bei 0).</param>
    /// <param name="isCorrect">Wurde die Frage korrekt beantwortet?</param>
    /// <param name="answers">Welche Antwort wurde eingegeben? (SPIELER[1,2]:ANTWORT[0,1]). 
    /// Antworten können bspw. auch mit ',' separiert werden.</param>
    public static void SendAnswer(int levelNum, int questionNum, bool isCorrect, string answers)
    {
        string eventName = "QuizAnswer";
        // Key names and event names are what the analytics dashboard groups by, so changing them
        // splits the data.
        IDictionary<string, object> eventData = new Dictionary<string, object>()
        {
            {"Level", levelNum},
            {"Question", questionNum},
            {"Result", isCorrect},
            {"Values", answers}
        };

        Analytics.CustomEvent(eventName, eventData);

        // Only the answer event is also logged locally.
        Debug.Log("Send Answer: " + levelNum + "/" + questionNum + "/" + isCorrect + "/" + answers);
    }

    /// <summary>
    /// Methode um das Öffnen eines Tools zu speichern.
    /// </summary>
    /// <param name="name">Tool-Name</param>
    public static void OpenTool(string name)
    {
        string eventName = "ToolOpen";
        IDictionary<string, object> eventData = new Dictionary<string, object>()
        {
            {"Name", name}
        };

        Analytics.CustomEvent(eventName, eventData);
    }

    /// <summary>
    /// Methode um zu speichern, dass die WebView gestartet ist.
    /// </summary>
    public static void StartMap()
    {
        // Sent each time the local map page is opened, including reopenings after returning from a
        // link.
        Analytics.CustomEvent("MapStart");
    }

    /// <summary>
    /// Methode um den Startbildschirm als Info zu speichern.
    /// </summary>
    public static void SetProfile(string education, string sector, string companySize)
    {
        string eventName = "Profile";
        IDictionary<string, object> eventData = new Dictionary<string, object>()
        {
            {"Education", education},
            {"Sector", sector},
            {"CompanySize", companySize}
        };

        Analytics.CustomEvent(eventName, eventData);
    }

    /// <summary>
    /// Methode zum speichern von Badges.
    /// </summary>
    public static void GotBadge(int id)
    {
        string eventName = "Badge";
        IDictionary<string, object> eventData = new Dictionary<string, object>()
        {
            {"BadgeID", id}
        };

        Analytics.CustomEvent(eventName, eventData);
    }

    /// <summary>
    /// Methode zum speichern von Sternen.
    /// </summary>
    public static void GotStars(int value)
    {
        string eventName = "Stars";
        IDictionary<string, object> eventData = new Dictionary<string, object>()
        {
            {"StarCount", value}
        };

        Analytics.CustomEvent(eventName, eventData);
    }
}
