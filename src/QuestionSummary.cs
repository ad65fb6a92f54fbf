/*
 * One row of the quiz summary with a title, the question text and a correct or wrong icon. The
 * details text (solution, then info) is hidden on Awake and shown or hidden with each
 * ToggleDetails call.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class QuestionSummary : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI _title;
    [SerializeField]
    private TextMeshProUGUI _question;
    [SerializeField]
    private TextMeshProUGUI _details;
    [SerializeField]
    private Image _iconCorrect;
    [SerializeField]
    private Image _iconWrong;

    private void Awake()
    {
        // Details start collapsed until ToggleDetails runs.
        _details.gameObject.SetActive(false);
    }

    /// <summary>
    /// The solution and the info are the details behind the toggle.
    /// </summary>
    public void Init(string title, string question, string info, string solution, bool correct)
    {
        _title.text = title;
        _question.text = question;
        _details.text = solution + "\n" + info;

        // Exactly one of the two icons is active.
        _iconCorrect.gameObject.SetActive(correct);
        _iconWrong.gameObject.SetActive(!correct);
    }

    public void ToggleDetails()
    {
        _details.gameObject.SetActive(!_details.gameObject.activeSelf);
    }
}
