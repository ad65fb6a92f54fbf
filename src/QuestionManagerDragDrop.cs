/*
 * Sorting question: each option becomes a draggable item carrying its solution value. Init
 * shuffles the items into the source area and clears the target; CheckAnswer accepts the layout
 * when no item marked 1 remains in the source and no item marked 0 sits in the target, then
 * reports the result to Tracking.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class QuestionManagerDragDrop : QuestionManager
{
    [SerializeField] private DropArea _source;
    [SerializeField] private DropArea _target;
    [SerializeField] private DragItem _itemPrefab;
    [SerializeField] private LayoutGroupManager _dragArea;

    private Question _question;

    public override bool Init(Question question)
    {
        if (question.type != QuestionType.DRAGDROP)
        {
            gameObject.SetActive(false);
            return false;
        }
        gameObject.SetActive(true);

        // Only options that also have a solution entry are shown; four options and three solutions
        // give three items.
        int maxQuestionsToDisplay = Mathf.Min(question.options.Count, question.solutions.Count);
        int[] randomIndices = Utilities.RandomRangeArray(0, maxQuestionsToDisplay);

        _source.Clear();
        _target.Clear();
        for (int i = 0; i < maxQuestionsToDisplay; i++)
        {
            // The item's Index holds the option's solution value, not its position in the list.
            AddItem(question.options[randomIndices[i]], question.solutions[randomIndices[i]]);
        }

        _question = question;
        return true;
    }

    private void AddItem(string text, int index)
    {
        DragItem item = Instantiate(_itemPrefab);
        item.Init(text, _dragArea, index);
        _source.Add(item);
    }

    public override bool CheckAnswer()
    {
        string wrongAnswers = string.Empty;
        bool allCorrect = true;
        DragItem[] sourceItems = _source.GetComponentsInChildren<DragItem>();
        foreach (DragItem item in sourceItems)
        {
            // Items with solution 1 belong in the target, so leaving one in the source is wrong.
            if (item.Index == 1)
            {
                wrongAnswers += item.GetName() + ",";
                allCorrect = false;
            }
        }
        DragItem[] targetItems = _target.GetComponentsInChildren<DragItem>();
        foreach (DragItem item in targetItems)
        {
            // Items with solution 0 belong in the source, so placing one in the target is wrong.
            if (item.Index == 0)
            {
                wrongAnswers += item.GetName() + ",";
                allCorrect = false;
            }
        }

        int questionnaireID = GameState.CurrentLevelID;
        int questionID = QuizManager.main.GetCurrentQuestionIndex();
        Tracking.SendAnswer(questionnaireID, questionID, allCorrect, wrongAnswers);

        return allCorrect;
    }
}
