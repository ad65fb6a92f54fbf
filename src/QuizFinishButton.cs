/*
 * Clicking this object calls QuizManager.FinishQuestion.
 */
using UnityEngine.EventSystems;
using UnityEngine;

public class QuizFinishButton : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData data)
    {
        QuizManager.FinishQuestion();
    }
}
