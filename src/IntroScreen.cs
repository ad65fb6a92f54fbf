/*
 * Fills each dropdown with the translated options of its gap, and on every selection change writes
 * the translated cloze text with the current choices in its placeholders. Done reports the first
 * three choices as the profile, saves every dropdown's selected index and loads the menu.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Intro: the player's profile is chosen in the gaps of a cloze text, one dropdown a gap.
/// </summary>
public class IntroScreen : MonoBehaviour
{
    [SerializeField] private Text _clozeText;
    [SerializeField] private Dropdown[] _dropdowns;

    void Start()
    {
        for (int gap = 0; gap < _dropdowns.Length; gap++)
        {
            List<string> options = new List<string>();
            // The loop has no upper bound: a gap whose option keys exist for indices 0, 1 and 2
            // gets three options and stops at 3.
            for (int option = 0; ; option++)
            {
                string key = GameConstants.StringIntroGapOption(gap, option);
                string text = StringLoader.GetString(key);
                // Unbekannte Schlüssel kommen unverändert zurück
                if (text == key)
                    break;
                options.Add(text);
            }
            // An empty gap is only logged: its dropdown is still cleared and left without options,
            // and GetChoices then gives an empty string for it.
            if (options.Count == 0)
                Debug.LogError(GameConstants.ErrorNoDropdownOptions);

            _dropdowns[gap].ClearOptions();
            _dropdowns[gap].AddOptions(options);
            _dropdowns[gap].onValueChanged.AddListener(UpdateText);
        }
        UpdateText(0);
    }

    private void UpdateText(int value)
    {
        // Choice i fills placeholder {i}, so a placeholder at or past the dropdown count makes
        // string.Format throw.
        _clozeText.text = string.Format(StringLoader.GetString(GameConstants.StringIntroCloze), GetChoices());
    }

    private string[] GetChoices()
    {
        string[] choices = new string[_dropdowns.Length];
        for (int i = 0; i < choices.Length; i++)
        {
            Dropdown d = _dropdowns[i];
            choices[i] = d.value < d.options.Count ? d.options[d.value].text : string.Empty;
        }
        return choices;
    }

    /// <summary>
    /// Done button: sends the profile, saves the choices and opens the menu.
    /// </summary>
    public void Done()
    {
        string[] choices = GetChoices();
        Tracking.SetProfile(choices[0], choices[1], choices[2]);

        int[] values = new int[_dropdowns.Length];
        for (int i = 0; i < values.Length; i++)
            values[i] = _dropdowns[i].value;
        GameProgress.SetIntroDone(values);

        SceneManager.LoadScene(GameConstants.GetSceneName(GameConstants.Scene.MENU));
    }
}
