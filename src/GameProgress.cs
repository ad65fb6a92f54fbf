using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Only class that manages progress.
/// </summary>
public static class GameProgress
{
    /// <summary>
    /// Only load the state when neccessary
    /// </summary>
    private static bool _initialized = false;

    /// <summary>
    /// Private so that state can only be initialized during runtime if needed.
    /// </summary>
    private static void Init()
    {
        if (!_initialized)
        {
            SaveManager.LoadProgress(ref _introDone, ref _introChoices, ref _totalStars, ref _stars, ref _totalTrophies, ref _trophies);
            _initialized = true;
        }
    }

    /// <summary>
    /// Private so that state can only be initialized during runtime if needed.
    /// </summary>
    private static void SaveProgress()
    {
        SaveManager.SaveProgress(_introDone, _introChoices, _totalStars, _stars, _totalTrophies, _trophies);
    }

    public static void DeleteProgress()
    {
        SaveManager.DeleteProgress();
        _initialized = false;
    }

    /// <summary>
    /// Wether the intro questions have been answered yet.
    /// </summary>
    private static bool _introDone = false;
    private static int[] _introChoices = new int[0];

    /// <summary>
    /// Getter of the wether the user has done the intro yet.
    /// </summary>
    public static bool IntroDone
    {
        get
        {
            Init();
            return _introDone;
        }
    }

    /// <summary>
    /// Count the number of stars that the user has.
    /// </summary>
    private static int _totalStars = 0;
    /// <summary>
    /// For each level the user has a numbe of diamonds.
    /// </summary>
    private static int[] _stars = new int[LevelLoader.LevelCount];

    /// <summary>
    /// Getter of the number of stars the user has.
    /// </summary>
    public static int TotalStars
    {
        get
        {
            Init();
            return _totalStars;
        }
    }
    /// <summary>
    /// Getter of the number of stars the user has per level.
    /// </summary>
    public static int[] Stars
    {
        get
        {
            Init();
            return _stars;
        }
    }

    /// <summary>
    /// the total stars and the special trophies are required to open the code breaking wheel...
    /// i guess...
    /// </summary>
    private static int _totalTrophies = 0;
    private static bool[] _trophies = new bool[GameConstants.NumSpecialTrophies];

    /// <summary>
    /// Getter of the number of special trophies the user has.
    /// </summary>
    public static int TotalTrophies
    {
        get
        {
            Init();
            return _totalTrophies;
        }
    }

    /// <summary>
    /// Getter of the special trophies the user has.
    /// </summary>
    public static bool[] Trophies
    {
        get
        {
            Init();
            return _trophies;
        }
    }

    /// <summary>
    /// Setter of intro done.
    /// </summary>
    public static void SetIntroDone(int[] choices)
    {
        _introDone = true;
        _introChoices = choices;
        SaveProgress();
    }

    /// <summary>
    /// Setter of the number of stars the user has for a level.
    /// </summary>
    public static void SetStars(int level, int value)
    {
        if (level >= 0 && level < _stars.Length && value > _stars[level])
        {
            int oldTotal = _totalStars;
            _totalStars += value - _stars[level];
            _stars[level] = value;
            SaveProgress();

            // track all partial achievemens
            for(int i = oldTotal + 1; i <= _totalStars; i++)
            {
                Tracking.GotStars(i);
            }
        }
    }

    public static bool SetTrophyDone(int index, UnityAction onSuccess = null)
    {
        if (index >= 0 && index < _trophies.Length && !_trophies[index])
        {
            _totalTrophies++;
            _trophies[index] = true;

            Tracking.GotBadge(index);
            TrophyPopupHandler.ShowPopup(onSuccess);

            SaveProgress();
            return false;
        }
        return true;
    }
}
