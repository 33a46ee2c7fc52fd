/*
 * Fills the level-up popup labels each time it is enabled, and skips the update when no
 * LevelManager instance exists.
 */
using UnityEngine;
using Gokit;

public class Popup_LevelUp : MonoBehaviour {

    public UILabel labelLevel;
    public UILabel labelMaxBet;
    public UILabel labelReward;

    public void OnEnable()
    {
        if (null == LevelManager.Instance)
            return;

        // Shows CurLevel + 1, so a saved level of 5 displays as 6.
        labelLevel.text = (JsonTable_SavePath<SaveSlotTable>.Instance.CurLevel + 1).ToString();
        labelMaxBet.text = LevelManager.Instance.NextLevel_MaxBet.ToString("#,##0");

        int reward = LevelManager.Instance.Reward;
        labelReward.text = reward.ToString("#,##0");
    }

}
