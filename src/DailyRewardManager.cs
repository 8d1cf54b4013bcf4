/*
 * Static hub for the daily-reward panel: OnDailyReward raises the open or close event that
 * DailyRewardGroup listens to, and a persisted flag marks a claim.
 */
using UnityEngine;

public class DailyRewardManager : MonoBehaviour
{
    public delegate void DailyRewardHnadler(bool isOpen);
    public static event DailyRewardHnadler _dailyReward;
    public static void OnDailyReward(bool isOpen) {
        if (_dailyReward != null)
            _dailyReward(isOpen);
    }

    public static bool HasDailyRewardFinidhed()
    {
        // Any stored value other than 1 reads as not finished.
        if(TactilePlayerData.GetInt("HasDailyRewardFinidhed") == 1)
        {
            return true;
        }
        return false;
    }

    public static void SetDailyReward()
    {
        TactilePlayerData.SetInt("HasDailyRewardFinidhed", 1);
    }

    public static void ClearDailyReward()
    {
        TactilePlayerData.SetInt("HasDailyRewardFinidhed", 0);
    }
}
