using UnityEngine;

/// <summary>
/// Only class that saves some variables as state, not progress
/// </summary>
public static class GameState
{
    /// <summary>
    /// Currently selected Category, can be retrieved to hightlight
    /// </summary>
    private static int _currentCategory = 0;
    /// <summary>
    /// Currently selected category
    /// </summary>
    public static int CurrentCategory
    {
        get {
            return _currentCategory;
        }
    }
    /// <summary>
    /// Pass the current selected lecture category
    /// </summary>
    /// <param name="value"></param>
    public static void SetCurrentCategory(int value)
    {
        _currentCategory = value;
    }

    /// <summary>
    /// Currently selected ID, can be retrieved to get current questions
    /// </summary>
    private static int _currentLevelID = 0;
    /// <summary>
    /// Currently selected level
    /// </summary>
    public static int CurrentLevelID
    {
        get
        {
            return _currentLevelID;
        }
    }
    /// <summary>
    /// Pass the ID of the CSV to be read in the end
    /// </summary>
    public static void SetCurrentLevelID(int value)
    {
        _currentLevelID = value;
    }

    /// <summary>
    /// Current number of questions, must be known to forward to codebreaking popup
    /// </summary>
    private static int _numQuestions = 0;
    /// <summary>
    /// Current number of questions
    /// </summary>
    public static int NumQuestions
    {
        get
        {
            return _numQuestions;
        }
    }
    /// <summary>
    /// Current question states for codebreaking popup
    /// </summary>
    private static bool[] _questionStates = new bool[0];
    /// <summary>
    /// Current question states, used for codebreaking popup
    /// </summary>
    public static bool[] GetQuestionStates
    {
        get
        {
            return _questionStates;
        }
    }
    public static void SetQuestionState(int index, bool value)
    {
        if (index >= 0 && index < _questionStates.Length)
        {
            _questionStates[index] = value;
        }
    }
    public static void ResetQuestionStates(int numQuestions)
    {
        _numQuestions = numQuestions;
        _questionStates = new bool[numQuestions];
    }

    /// <summary>
    /// Normally its the string "_to_menu" thats shown as button text but after going to the menu, the user can
    /// choose to go to the codebreaking popup. But you can only click once in the popup so it makes no sense to
    /// rotate the wheel on the next popup displayed. It should just show the same result as in the quizmanager.
    /// Therefore, we save the old state of the stars to move the wheel accordingly.
    /// </summary>
    private static int _totalStarsOld = -1;

    public static int TotalStarsOld
    {
        get
        {
            return _totalStarsOld;
        }
    }

    public static void SetTotalStarsOld(int value)
    {
        _totalStarsOld = value;
    }

    /// <summary>
    /// Not so good to save this into a game state but otherwise we would need another field in the
    /// savefile and complicated load instructions
    /// </summary>
    private static int _recommendationsCounter = 0;

    /// <summary>
    /// Decide wether to show the recommendations popup or not. Based on a counter of finished quizzes.
    /// </summary>
    public static bool IsRecommendationAllowed
    {
        get
        {
            //only after evry few quizzes
            bool afterFewQuizzes = _recommendationsCounter % GameVariables.LevelsBetweenRecommendations == (GameVariables.LevelsBetweenRecommendations - 1);
            //only in the comprehensive category
            bool comprehensiveCategory = LevelLoader.GetLevelsByID(CurrentLevelID).category > 0;
            return afterFewQuizzes && comprehensiveCategory;
        }
    }

    /// <summary>
    /// this counter is for the check above
    /// </summary>
    public static void UpdateRecommendationCounter()
    {
        _recommendationsCounter++;
    }

    private static bool _cheatsActive = false;

    public static bool CheatsActive
    {
        get
        {
            return _cheatsActive && GameVariables.CheatsAllowed;
        }
    }
    public static void SetCheatsActive(bool value = true)
    {
        _cheatsActive = value;
    }
}
