/*
 * Base for question panels, each set up by Init and graded by CheckAnswer.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class QuestionManager : MonoBehaviour
{
    public abstract bool Init(Question question);
    public abstract bool CheckAnswer();
}
