/*
 * Claims one slot's reward, chosen by the serialized ID. It adds rewardNumN to the coin total,
 * updates the HUD, marks Finish_N and redraws the task buttons through Task.task. An ID outside
 * 1–3 does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class Taskcurrent : MonoBehaviour
{

    [SerializeField] private int ID;

    /// <summary>
    /// 领取奖励
    /// </summary>
    public void getReward()
    {

        switch (ID)
        {
            case 1:
                GameStateSingleton.Instance.TotalCoins += PlayerPrefs.GetInt("rewardNum1");
                HudScript.hud.SetCoins(GameStateSingleton.Instance.TotalCoins);
                // refreshBtn only checks HasKey, so the stored value itself does not matter.
                PlayerPrefs.SetString("Finish_1", "Finish_1");
                Task.task.refreshBtn();
                break;
            case 2:
                GameStateSingleton.Instance.TotalCoins += PlayerPrefs.GetInt("rewardNum2");
                PlayerPrefs.SetString("Finish_2", "Finish_2");
                HudScript.hud.SetCoins(GameStateSingleton.Instance.TotalCoins);
                Task.task.refreshBtn();
                break;
            case 3:
                GameStateSingleton.Instance.TotalCoins += PlayerPrefs.GetInt("rewardNum3");
                PlayerPrefs.SetString("Finish_3", "Finish_3");
                HudScript.hud.SetCoins(GameStateSingleton.Instance.TotalCoins);
                Task.task.refreshBtn();
                break;
        }
    }
}
