using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

/// <summary>
/// Class to manage the quiz.
/// </summary>
public class QuizManager : MonoBehaviour
{
    /// <summary>
    /// Singleton pattern instance of this class
    /// </summary>
    private static QuizManager _instance;
    /// <summary>
    /// Returns singleton pattern instance
    /// </summary>
    public static QuizManager main
    {
        get
        {
            return _instance;
        }
    }

    [SerializeField]
    private Popup _popup;
    [SerializeField]
    private PopupQuestionEnd _popupQuestionEnd;
    [SerializeField]
    private PopupQuizEnd _popupQuizEnd;
    [SerializeField]
    private PopupRecommendations _popupRecommendations;
    [SerializeField]
    private Text _headerTitle;
    [SerializeField]
    private Text _questionText;
    [SerializeField]
    private TextMeshProUGUI _questionTextMesh;
    [SerializeField]
    private Text _timerText;
    [SerializeField]
    private Image _timerVisualization;
    [SerializeField]
    private Text _questionNumber;

    /// <summary>
    /// Available question managers in the scene
    /// </summary>
    [SerializeField]
    private QuestionManager[] _questionManagers;
    /// <summary>
    /// Question manager for the current question
    /// </summary>
    private QuestionManager _currentManager;

    /// <summary>
    /// The list of questions to be shown
    /// </summary>
    private List<Question> _questions = new List<Question>();

    /// <summary>
    /// The question orders in all sources
    /// </summary>
    private int[] _questionOrder;
    /// <summary>
    /// How many questions do we have in total?
    /// </summary>
    private int _numQuestions;
    /// <summary>
    /// How manny questions have we answered so far?
    /// </summary>
    private int _currentQuestion;
    /// <summary>
    /// How many questions did we answer correctly?
    /// </summary>
    private int _correctQuestions;
    /// <summary>
    /// Did we answer the ith question correctly?
    /// </summary>
    private bool[] _questionResults;

    /// <summary>
    /// Time left until question timeout
    /// </summary>
    private float _timer;
    /// <summary>
    /// Are we still on a question or did we finish already?
    /// </summary>
    private bool _running;

    /// <summary>
    /// Awake is called when the script instance is being loaded.
    /// </summary>
    private void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Start is called before the first frame update
    /// </summary>
    void Start()
    {
        //randomize questions
        List<Question> questionList = QuestionLoader.GetQuestions(GameState.CurrentLevelID);
        _questionOrder = Utilities.RandomRangeArray(0, questionList.Count);

        //we want only a certain amount of questions
        _numQuestions = Mathf.Min(questionList.Count, GameVariables.QuestionsPerLevel);
        for (int i = 0; i < _numQuestions; i++)
        {
            _questions.Add(questionList[_questionOrder[i]]);
        }

        _headerTitle.text = LevelLoader.GetLevelsByID(GameState.CurrentLevelID).name;
        InitGameState();
        InitQuestion(0);
    }

    /// <summary>
    /// this method resets all stats
    /// </summary>
    private void InitGameState()
    {
        _correctQuestions = 0;
        _questionResults = new bool[_numQuestions];
    }

    /// <summary>
    /// this method is called once per frame
    /// </summary>
    void Update()
    {
        if (_running && _timer > 0)
        {
            _timer -= Time.deltaTime;
            if (_timer <= 0)
            {
                _timer = 0;
                FinishQuestion();
            }
        }
        _timerText.text = Mathf.CeilToInt(_timer).ToString();
        _timerVisualization.fillAmount = _timer / GameVariables.QuestionTimer;
    }

    /// <summary>
    /// Go to next question
    /// </summary>
    private void NextQuestion()
    {
        InitQuestion(_currentQuestion + 1);
    }

    /// <summary>
    /// Go to a specific question
    /// </summary>
    private void InitQuestion(int index)
    {
        // check if this is the last question
        if (_numQuestions <= index)
        {
            FinishQuiz();
            return;
        }

        _currentQuestion = index;
        _questionNumber.text = StringLoader.GetString(GameConstants.StringQuestion) + " " + (index + 1) + " / " + _numQuestions;
        _questionText.text = _questions[index].text;
        _questionTextMesh.text = _questions[index].text;

        _currentManager = null;
        foreach (var m in _questionManagers)
        {
            // use the question manager that the question can be intialized for
            if (m.Init(_questions[index]))
            {
                _currentManager = m;
            }
        }

        if (_currentManager == null)
        {
            // could not assign question manager (present error)
            Popup pop = Instantiate(_popup);
            pop.Init(GameConstants.ErrorQuestionType, string.Empty, NextQuestion);
            return;
        }

        _running = true;
        _timer = GameVariables.QuestionTimer;
    }
    
    /// <summary>
    /// for use with buttons
    /// </summary>
    public static void FinishQuestion()
    {
        _instance.FinishQuestion(true);
    }

    /// <summary>
    /// Finish the question with wether time ran out or not and show the user how he did
    /// </summary>
    private void FinishQuestion(bool b)
    {
        int oldStars = GetStars();

        bool result = _currentManager.CheckAnswer();
        if (result)
        {
            _correctQuestions++;
        }
        _questionResults[_currentQuestion] = result;

        int newStars = GetStars();

        PopupQuestionEnd pop = Instantiate(_popupQuestionEnd);
        pop.Init(result, NextQuestion, newStars > oldStars ? newStars : 0);
        _running = false;
    }

    /// <summary>
    /// Stop the whole quiz and show an overview of
    /// </summary>
    private void FinishQuiz()
    {
        int stars = GetStars();

        GameState.SetTotalStarsOld(GameProgress.TotalStars);
        GameProgress.SetStars(GameState.CurrentLevelID, stars);
        PopupQuizEnd pop = Instantiate(_popupQuizEnd);
        UnityAction action;
        if (GameState.IsRecommendationAllowed)
        {
            action = ShowRecommendations;
        }
        else
        {
            action = BackToMenu;
            pop.CloseOnClick(false);
        }
        pop.Init(stars, _questions, _questionResults, StringLoader.GetString(GameConstants.StringContinue), action);
        GameState.UpdateRecommendationCounter();
    }

    /// <summary>
    /// Get the number of stars.
    /// </summary>
    private int GetStars()
    {
        int result = 0;
        for (int i = 0; i < GameVariables.QuizStarLimits.Length; i++)
        {
            if (_correctQuestions >= GameVariables.QuizStarLimits[i])
            {
                result++;
            }
        }
        return result;
    }

    private void BackToStart()
    {
        SceneManager.LoadScene(GameConstants.GetSceneName(GameConstants.Scene.MENU));
    }

    private void ShowRecommendations()
    {
        PopupRecommendations pop = Instantiate(_popupRecommendations);
        pop.Init(string.Empty, StringLoader.GetString(GameConstants.StringContinue), BackToMenu);
        pop.CloseOnClick(false);
    }

    private void BackToMenu()
    {
        SceneManager.LoadScene(GameConstants.GetSceneName(GameConstants.Scene.QUIZMENU));
    }
    /// <summary>
    /// Special getter for specific question manager(s)
    /// </summary>
    public int GetCurrentQuestionIndex()
    {
        return _currentQuestion;
    }
}
