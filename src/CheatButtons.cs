/*
 * Hidden cheat controls. ActivateCheatButton turns cheats on when a drag starts right after
 * exactly the required number of taps. StarCheatButton, while cheats are on, gives one level full
 * stars per click and reloads the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class ActivateCheatButton : MonoBehaviour, IPointerClickHandler, IBeginDragHandler, IDragHandler
{
    private int _clickCounter;
    [SerializeField] private GameObject _cheatFeedback;

    private void Start()
    {
        if (_cheatFeedback)
        {
            _cheatFeedback.SetActive(GameState.CheatsActive);
        }
    }
    
    public void OnPointerClick(PointerEventData data)
    {
        _clickCounter++;
    }

    public void OnBeginDrag(PointerEventData data)
    {
        if (_clickCounter == GameVariables.NumClicksForCheats)
        {
            GameState.SetCheatsActive(true);
            if (_cheatFeedback)
            {
                _cheatFeedback.SetActive(GameState.CheatsActive);
            }
        }
        // Every drag resets the count, so after too many taps the whole sequence has to start
        // again.
        _clickCounter = 0;
    }

    /// <summary>
    /// Left empty, but Unity's EventSystem only sends begin-drag events to an object that also
    /// handles drag.
    /// </summary>
    public void OnDrag(PointerEventData data)
    {

    }
}

public class StarCheatButton : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData data)
    {
        if (GameState.CheatsActive)
        {
            for (int i = 0; i < LevelLoader.LevelCount; i++)
            {
                // Only the first level below the maximum is filled, and the break stops the loop
                // after requesting the reload, so each click raises exactly one level.
                if (GameProgress.Stars[i] < GameConstants.MaxStarsPerLevel)
                {
                    GameProgress.SetStars(i, GameConstants.MaxStarsPerLevel);
                    SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
                    break;
                }
            }
        }
    }
}
