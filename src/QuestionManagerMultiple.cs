/*
 * Multiple-choice question with a fixed set of toggle buttons. Init fills as many buttons as there
 * are options with solutions, in shuffled order, and hides the rest; CheckAnswer requires every
 * shown button's state to match its option's solution and reports the result to Tracking.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class QuestionManagerMultiple : QuestionManager
{
    [SerializeField] private AnswerButtonMultiple[] _answers;

    private Question _question;
    private int _numAnswers;
    private int[] _randomizedIndices;

    public override bool Init(Question question)
    {
        if (question.type != QuestionType.MULTIPLE)
        {
            gameObject.SetActive(false);
            return false;
        }
        gameObject.SetActive(true);

            // Capped by the number of buttons, options and solutions; the smallest of the three
            // wins.
            _numAnswers = Mathf.Min(
                _answers.Length,
                Mathf.Min(question.options.Count, question.solutions.Count));

        // Entry i maps button i to its option, and CheckAnswer reads the same mapping to find that
        // option's solution.
        _randomizedIndices = Utilities.RandomRangeArray(0, _numAnswers);
        int answerIndex = 0;
        for (; answerIndex < _numAnswers; answerIndex++)
        {
            _answers[answerIndex].Init(question.options[_randomizedIndices[answerIndex]]);       
        }
        for (; answerIndex < _answers.Length; answerIndex++)
        {
            _answers[answerIndex].Init(string.Empty);       
        }

        _question = question;
        return true;
    }

    public override bool CheckAnswer()
    {
        bool allCorrect = true;
        string wrongAnswers = string.Empty;
        for (int i = 0; i < _numAnswers; i++)
        {
            // Solution 1 means the option must be selected, any other value that it must not; a
            // selected option with solution 0 and an unselected one with solution 1 are both
            // wrong.
            if (_answers[i].IsClicked() != (_question.solutions[_randomizedIndices[i]] == 1))
            {
                wrongAnswers += _answers[i].GetName() + ",";
                allCorrect = false;
            }
        }

        int questionnaireID = GameState.CurrentLevelID;
        int questionID = QuizManager.main.GetCurrentQuestionIndex();
        Tracking.SendAnswer(questionnaireID, questionID, allCorrect, wrongAnswers);

        return allCorrect;
    }
}
