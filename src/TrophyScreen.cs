using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Class to manage the trophy screen
/// </summary>
public class TrophyScreen : MonoBehaviour
{
    /// <summary>
    /// Prefab for displaying a progress bar with a symbol
    /// </summary>
    [SerializeField]
    private TrophyProgress _trophyPrefab;
    /// <summary>
    /// Parent of the progress bars
    /// </summary>
    [SerializeField]
    private Transform _trophyContainer;

    /// <summary>
    /// How many stars are needed for the special trophy
    /// </summary>
    [SerializeField]
    private Text _requiredStarsNormal;
    /// <summary>
    /// number of special trophies required to unlock the last trophies
    /// </summary>
    [SerializeField]
    private Text _requiredStarsSpecial;
    /// <summary>
    /// How many stars do we really have?
    /// </summary>
    [SerializeField]
    private Text _currentStarsNormal;
    /// <summary>
    /// How many trophies do we have?
    /// </summary>
    [SerializeField]
    private Text _currentStarsSpecial;

    /// <summary>
    /// Custom prefab for a popup
    /// </summary>
    [SerializeField]
    private PopupNoTrophy _popupNoTrophyPrefab;
    /// <summary>
    /// Custom prefab for a popup
    /// </summary>
    [SerializeField]
    private PopupTrophy _popupTrophyPrefab;

    /// <summary>
    /// Start is called before the first frame update
    /// </summary>
    void Start()
    {
        // stars
        Instantiate(_trophyPrefab, _trophyContainer).Init(0, false, GameProgress.TotalStars, LevelLoader.LevelCount * GameConstants.MaxStarsPerLevel);
        // special trophies
        for (int i = 0; i < GameProgress.Trophies.Length; i++)
        {
            Instantiate(_trophyPrefab, _trophyContainer).Init(i + 1, true, GameProgress.Trophies[i] ? 1 : 0, 1);
        }

        _requiredStarsNormal.text = GameVariables.StarsUnlockFinish.ToString();
        _requiredStarsSpecial.text = GameVariables.SpecialStarsUnlockFinish.ToString();
        _currentStarsNormal.text = GameProgress.TotalStars.ToString();
        _currentStarsSpecial.text = GameProgress.TotalTrophies.ToString();
    }

    /// <summary>
    /// Open the final trophy if the user has enough stars
    /// </summary>
    public void OpenTrophy()
    {
        // check if we have enough stars for the codebreaking wheel
        if (GameProgress.TotalTrophies >= GameVariables.SpecialStarsUnlockFinish && 
            GameProgress.TotalStars >= GameVariables.StarsUnlockFinish)
        {
            Instantiate(_popupTrophyPrefab);
        }
        else
        {
            Instantiate(_popupNoTrophyPrefab);
        }
    }
}
