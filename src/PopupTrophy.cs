/*
 * A popup whose OpenReward opens the URL stored under the reward-link string key.
 */
using UnityEngine;

public class PopupTrophy : Popup {

    public void OpenReward()
    {
        Application.OpenURL(StringLoader.GetString(GameConstants.StringRewardLink));
    }
}
