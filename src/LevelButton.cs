using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// Button of one level in the quiz menu: name, stars, lock; a click starts the quiz.
/// </summary>
public class LevelButton : MonoBehaviour, IPointerClickHandler
{
    [SerializeField] private Text _name;
    [SerializeField] private GameObject[] _stars;
    [SerializeField] private GameObject _lock;
    [SerializeField] private GameObject _unlockNow;
    [SerializeField] private Popup _popup;

    private int _category;
    private Level _level;
    private bool _locked;

    /// <summary>
    /// index is the position within the category, not the level id.
    /// </summary>
    public void Init(int category, int index, bool locked, bool unlockNow)
    {
        _category = category;
        _level = LevelLoader.GetLevelsByCategory(category)[index];
        _locked = locked;

        _name.text = _level.name;
        for (int i = 0; i < _stars.Length; i++)
            _stars[i].SetActive(i < GameProgress.Stars[_level.id]);
        _lock.SetActive(locked);
        _unlockNow.SetActive(unlockNow);
    }

    public void OnPointerClick(PointerEventData data)
    {
        if (_locked)
        {
            Instantiate(_popup).Init(StringLoader.GetString(GameConstants.StringLocked(_category)), StringLoader.GetString(GameConstants.StringOK), null);
            return;
        }
        GameState.SetCurrentCategory(_category);
        GameState.SetCurrentLevelID(_level.id);
        SceneManager.LoadScene(GameConstants.GetSceneName(GameConstants.Scene.QUIZ));
    }
}
