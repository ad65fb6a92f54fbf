/*
 * Slider question: the slider steps through the options from first to last and shows the option at
 * its position. The answer is correct when the position equals the index held in the first
 * solution.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class QuestionManagerSlider : QuestionManager
{
    [SerializeField] private Slider _slider;
    [SerializeField] private Text _minText;
    [SerializeField] private Text _maxText;
    [SerializeField] private Text _valueText;

    private Question _question;

    public override bool Init(Question question)
    {
        if (question.type != QuestionType.SLIDER
            || question.options.Count < 2)
        {
            gameObject.SetActive(false);
            return false;
        }
        gameObject.SetActive(true);

        _slider.minValue = 0;
        // Five options give the positions 0 to 4, one per option.
        _slider.maxValue = question.options.Count - 1;
        _slider.value = 0;
        _minText.text = question.options[0];
        _maxText.text = question.options[question.options.Count - 1];
        _question = question;
        UpdateSliderValue();
        return true;
    }

    public void UpdateSliderValue()
    {
        // The slider value is cast to int to index the options; Init calls this so the label
        // matches the reset position.
        _valueText.text = _question.options[(int)_slider.value];
    }

    public override bool CheckAnswer()
    {
        string wrongAnswers = string.Empty;
        string selected = _question.options[(int)_slider.value];
        // For options "never", "sometimes", "always" and a first solution of 1, only the middle
        // position is correct.
        bool allCorrect = (int)_slider.value == _question.solutions[0];
        if (!allCorrect)
        {
            // The wrong answer is the single selected label, without the trailing comma the
            // list-based questions add.
            wrongAnswers += selected;
        }

        int questionnaireID = GameState.CurrentLevelID;
        int questionID = QuizManager.main.GetCurrentQuestionIndex();
        Tracking.SendAnswer(questionnaireID, questionID, allCorrect, wrongAnswers);

        return allCorrect;
    }
}
