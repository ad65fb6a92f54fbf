/*
 * Cloze question: option 0 is the text with {n} placeholders, the remaining options are draggable
 * answers. Init shuffles the answers into a source area, then SetupCloze lays the text out as word
 * pieces and empty gaps, recording which placeholder each gap stands for. CheckAnswer compares the
 * items dropped into the text, in order, with that record and reports the result to Tracking.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;

public class QuestionManagerCloze : QuestionManager
{
    [SerializeField] private DropArea _source;
    [SerializeField] private FlowGridLayout _text;
    [SerializeField] private Transform _textPrefab;
    [SerializeField] private DropArea _gapPrefab;
    [SerializeField] private DragItem _itemPrefab;
    [SerializeField] private LayoutGroupManager _dragArea;

    private Question _question;
    private int _numAnswers;
    private List<int> _gapOrder = new List<int>();

    public override bool Init(Question question)
    {
        if (question.type != QuestionType.CLOZE)
        {
            gameObject.SetActive(false);
            return false;
        }
        gameObject.SetActive(true);

        // source initialization
        _source.Clear();
        // Option 0 holds the text, so three options give two answers.
        int numAnswers = question.options.Count - 1;
        int[] randomIndices = Utilities.RandomRangeArray(1, numAnswers);
        float maxWidth = 0f;
        for (int i = 0; i < numAnswers; i++)
        {
            // Option k gets Index k-1, matching placeholder {k-1}; for options "The {1} sat on the
            // {0}", "mat", "cat", the item "mat" gets Index 0 and "cat" gets Index 1.
            DragItem newItem = AddItem(question.options[randomIndices[i]], randomIndices[i] - 1);
            float width = newItem.GetComponent<RectTransform>().rect.width;
            // The widest answer sets the width of every gap, so any item fits into any gap.
            if (width > maxWidth)
            {
                maxWidth = width;
            }
        }

        // text initialization
        SetupCloze(question, maxWidth);

        _question = question;
        return true;
    }

    private void SetupCloze(Question question, float maxWidth)
    {
        var lines = question.options[0].Split('\n');
        _text.Clear();
        _numAnswers = 0;
        _gapOrder.Clear();
        for (int i = 0; i < lines.Length; i++)
        {
            // Only single-digit placeholders {0} to {9} are found; the match and the split below
            // use the same pattern, so match j is the placeholder that follows part j.
            MatchCollection gapChecker = Regex.Matches(lines[i], @"\{(\d)\}");
            var parts = Regex.Split(lines[i], "\\{\\d\\}");
            for (int j = 0; j < parts.Length; j++)
            {
                // Each space-separated word becomes its own piece so the flow layout can wrap
                // between words.
                var words = parts[j].Split(' ');

                for (int k = 0; k < words.Length; k++)
                {
                    Transform textPiece = Instantiate(_textPrefab, _text.transform);
                    textPiece.GetComponentInChildren<Text>().text = words[k];
                    _text.AddItem(textPiece.GetComponent<RectTransform>());
                }
                // A gap follows every part but the last, since n placeholders split a line into
                // n+1 parts.
                if (j < parts.Length - 1)
                {
                    _numAnswers++;
                    DropArea newGap = Instantiate(_gapPrefab);
                    // The gap is five units wider than the widest answer item.
                    newGap.GetComponentInChildren<LayoutElement>().minWidth = maxWidth + 5f;
                    _text.AddItem(newGap.GetComponent<RectTransform>());
                    // For the line "The {1} sat on the {0}", this records the order 1, 0, so the
                    // first gap must hold "cat".
                    _gapOrder.Add(int.Parse(gapChecker[j].Groups[1].Value));
                }
            }
            // Line breaks go only between lines, never after the last one.
            if (i < lines.Length - 1)
            {
                _text.AddLinebreak();
            }
        }
    }

    private DragItem AddItem(string text, int index)
    {
        DragItem item = Instantiate(_itemPrefab);
        item.Init(text, _dragArea, index);
        _source.Add(item);
        return item;
    }

    public override bool CheckAnswer()
    {
        bool allCorrect = true;
        string wrongAnswers = string.Empty;
        // Filled gaps are found in text order. Each one must hold the answer whose placeholder
        // stands at its position.
        DragItem[] gaps = _text.GetComponentsInChildren<DragItem>();
        // Gaps left empty make the answer wrong even if every placed item is right, also when
        // another gap holds two items.
        if (gaps.Length != _numAnswers || gaps.Select(item => item.transform.parent).Distinct().Count() != gaps.Length)
        {
            allCorrect = false;
        }
        for (int i = 0; i < gaps.Length; i++)
        {
            // Items beyond the number of gaps have no placeholder to match and count as wrong.
            if (i >= _gapOrder.Count || gaps[i].Index != _gapOrder[i])
            {
                // Wrong answers are joined with a trailing comma each, e.g. "cat,mat,".
                wrongAnswers += gaps[i].GetName() + ",";
                allCorrect = false;
            }
        }

        int questionnaireID = GameState.CurrentLevelID;
        int questionID = QuizManager.main.GetCurrentQuestionIndex();
        // Reports the level, the question index within the quiz, the result and the wrong answers.
        Tracking.SendAnswer(questionnaireID, questionID, allCorrect, wrongAnswers);

        return allCorrect;
    }
}
