/*
 * Yes/no question answered with radio buttons; it is correct when the button at the index held in
 * the first solution is selected.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestionManagerYesNo : QuestionManager
{
    [SerializeField] private AnswerButtonSingle[] _answers;

    private Question _question;

    public override bool Init(Question question)
    {
        if (question.type != QuestionType.YESNO)
        {
            gameObject.SetActive(false);
            return false;
        }
        gameObject.SetActive(true);

        // Every button is reset, so no answer starts out selected.
        for (int i = 0; i < _answers.Length; i++)
        {
            _answers[i].Init();
        }

        _question = question;
        return true;
    }

    public override bool CheckAnswer()
    {
        // wrongAnswers stays empty here, so Tracking receives only the result.
        string wrongAnswers = string.Empty;
        bool allCorrect = _answers[_question.solutions[0]].IsClicked();

        int questionnaireID = GameState.CurrentLevelID;
        int questionID = QuizManager.main.GetCurrentQuestionIndex();
        Tracking.SendAnswer(questionnaireID, questionID, allCorrect, wrongAnswers);

        return allCorrect;
    }
}
