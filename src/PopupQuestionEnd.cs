using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Feedback after a question: right or wrong, and the stars reached with it.
/// </summary>
public class PopupQuestionEnd : Popup
{
    [SerializeField] private GameObject[] _stars;

    /// <summary>
    /// stars is 0 when no new star was reached.
    /// </summary>
    public void Init(bool correct, UnityAction next, int stars)
    {
        Init(StringLoader.GetString(correct ? "_answerCorrect" : "_answerWrong"), StringLoader.GetString(GameConstants.StringContinue), next);
        for (int i = 0; i < _stars.Length; i++)
            _stars[i].SetActive(i < stars);
    }
}
