/*
 * Builds the end-of-quiz popup. For each question it adds a summary row and a divider line to the
 * container and counts the correct answers. It then sets the rank text, the score line and the
 * star sprites from the star count. Last, it rebuilds the layout and sets the scroll position.
 * GetSolutionString turns each question's stored solution into display text, in a different way
 * for each question type.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class PopupQuizEnd : Popup
{
    [SerializeField]
    Sprite _fullStar;
    [SerializeField]
    Sprite _emptyStar;
    [SerializeField]
    Image[] _stars;
    [SerializeField]
    Text _rankDescription;
    [SerializeField]
    Text _summaryTitle;
    [SerializeField]
    Transform _questionContainer;
    [SerializeField]
    QuestionSummary _questionSummaryPrefab;
    [SerializeField]
    Image _linePrefab;

    public void Init(int stars, System.Collections.Generic.List<Question> questions, bool[] questionResults, string ok, UnityAction okCallback)
    {
        // The popup's title is the localized rank text for the star count.
        Init(StringLoader.GetString(GameConstants.StringRank(stars)), ok, okCallback);

        int results = 0;
        for (int i = 0; i < questions.Count; i++)
        {
            string solution = GetSolutionString(questions[i]);
            QuestionSummary qs = Instantiate(_questionSummaryPrefab, _questionContainer);
            // Numbers 1 to 9 get a leading zero so titles line up, e.g. i = 0 gives " 01" and i =
            // 9 gives " 10". questionResults must be at least as long as questions.
            qs.Init(StringLoader.GetString(GameConstants.StringQuestion) + (i < 9 ? " 0" : " ") + (i + 1), questions[i].text, questions[i].info, solution, questionResults[i]);
            Instantiate(_linePrefab, _questionContainer);

            if (questionResults[i])
                results++;
        }

        // Guards the rankDescriptions lookup, so a star count outside 0..NumRanks-1 leaves the
        // description text unchanged.
        if (stars >= 0 && stars < GameVariables.NumRanks)
            _rankDescription.text = LevelLoader.GetLevelsByID(GameState.CurrentLevelID).rankDescriptions[stars];

        _summaryTitle.text = StringLoader.GetString(GameConstants.StringQuizSummary) + " " + results + "/" + questions.Count;

        // Bounded by both the level maximum and the number of star images. The first `stars`
        // images get the full sprite, e.g. stars = 2 with three images gives full, full, empty.
        for (int i = 0; i < GameConstants.MaxStarsPerLevel && i < _stars.Length; i++)
            _stars[i].sprite = i < stars ? _fullStar : _emptyStar;

        // Rebuilds the layout right away, so the rows just instantiated have their sizes before
        // the scroll position is set.
        LayoutRebuilder.ForceRebuildLayoutImmediate(GetComponent<RectTransform>());

        // On Unity's normalized scale 1 is the top of the scroll range.
        GetComponentInChildren<ScrollRect>().verticalNormalizedPosition = 10f;
    }

    private string GetSolutionString(Question question)
    {
        // Question types with no case below give an empty solution.
        string solution = string.Empty;

        switch (question.type)
        {
            case QuestionType.MULTIPLE:
            case QuestionType.DRAGDROP:
                // solutions flags the options one to one. Every option flagged 1 goes on its own
                // line, e.g. options [A, B, C] and solutions [0, 1, 1] give "B\nC\n".
                for (int i = 0; i < question.options.Count && i < question.solutions.Count; i++)
                {
                    if (question.solutions[i] == 1)
                        solution += question.options[i] + "\n";
                }
                break;
            case QuestionType.YESNO:
                // For yes/no questions, solutions[0] == 1 means yes.
                solution = StringLoader.GetString(question.solutions[0] == 1 ? GameConstants.StringYes : GameConstants.StringNo);
                break;
            case QuestionType.SLIDER:
                // For sliders, solutions[0] is an index into options rather than a flag.
                solution = question.options[question.solutions[0]];
                break;
            case QuestionType.CLOZE:
                // options[0] holds the cloze sentence, which is split into words on single spaces.
                string[] questionOptions = question.options[0].Split(' ');
                for (int i = 0; i < questionOptions.Length; i++)
                {
                    int index;
                    // Only single-digit placeholders such as "{0}" are replaced, keeping what follows
                    // them (e.g. "{0},"); index 0 maps to options[1] because options[0] holds the cloze
                    // text itself.
                    if (questionOptions[i].Length >= 3 && questionOptions[i][0] == '{' && int.TryParse(questionOptions[i][1].ToString(), out index) && questionOptions[i][2] == '}')
                        solution += question.options[index + 1] + questionOptions[i].Substring(3) + " ";
                    else
                        solution += questionOptions[i] + " ";
                }
                break;
        }

        return solution;
    }
}
