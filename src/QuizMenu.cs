/*
 * On Awake, marks each category locked or unlocked from the total stars. It flags a category as
 * just unlocked when its threshold was crossed since the total last stored in GameState, then
 * checks the finish threshold the same way and shows the trophy or no-trophy popup. Storing the
 * current total at the end means each unlock is reported only once.
 */
using UnityEngine;

public class QuizMenu : MonoBehaviour
{
    [SerializeField]
    private CategoryMenu [] _categories;
    [SerializeField]
    private PopupTrophy _popupTrophyPrefab;
    [SerializeField]
    private PopupNoTrophy _popupNoTrophyPrefab;

    void Awake()
    {
        foreach (CategoryMenu c in _categories)
        {
            bool wasLocked = GameState.TotalStarsOld < GameVariables.StarsUnlockCategory[c.ID];
            bool isLocked = GameProgress.TotalStars < GameVariables.StarsUnlockCategory[c.ID];
            // A negative stored total suppresses the just-unlocked flag. For example, old 4, new 6
            // and threshold 5 give just unlocked.
            bool justUnlocked = GameState.TotalStarsOld >= 0 && wasLocked && !isLocked;
            c.Init(isLocked, justUnlocked);
        }

        bool finishWasLocked = GameState.TotalStarsOld < GameVariables.StarsUnlockFinish;
        bool finishIsLocked = GameProgress.TotalStars < GameVariables.StarsUnlockFinish;
        bool finishJustUnlocked = GameState.TotalStarsOld >= 0 && finishWasLocked && !finishIsLocked;
        if (finishJustUnlocked)
        {
            // The finish popup depends on whether enough trophies were earned.
            if (GameProgress.TotalTrophies >= GameVariables.SpecialStarsUnlockFinish)
                Instantiate(_popupTrophyPrefab);
            else
                Instantiate(_popupNoTrophyPrefab);
        }

        GameState.SetTotalStarsOld(GameProgress.TotalStars);
    }
}
