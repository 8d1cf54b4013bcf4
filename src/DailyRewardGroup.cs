/*
 * Runs the daily sign-in panel. Day progress lives in TactilePlayerData: DailyID is the index of
 * the next reward slot, and DailyLastDate is the date of the last claim. At Start, when
 * Manager.TargetLevel is at least 6 and server time is known, the panel opens itself if the server
 * date differs from the last claim date. Otherwise the DailyRewardManager event opens it after a
 * network check, or closes it. A claim grants that day's SignData, stores the date, and advances
 * DailyID, wrapping at the number of slots.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class DailyRewardGroup : MonoBehaviour {

    public List<Transform> rewards;
    public UnityEngine.UI.Image backGround;
    public GameObject connectMask;
    public GameObject rewardButton;

    /// <summary>
    /// Holds server time as Unix seconds; each CheckServerTime refreshes it and SetLastDate reads
    /// it.
    /// </summary>
    public int totalSeconds;

	void Awake () {
        
    }

    void Start()
    {       
        if (Manager.TargetLevel >= 6)
        {           
            if (DataRead.getInstance().getOtherDataManager().timeData.isGetSeverTime)
            {                
                totalSeconds = DataRead.getInstance().getOtherDataManager().timeData.getTimeStamp();
                DateTime compareTime = SlashTools.UnixTimeStampToDateTime(totalSeconds);
                DateTime lastTime = GetLastDate();
                // Compares the whole date, so any other day than the last claim's is a new day.
                if (compareTime.Date != lastTime.Date)                
                    CheckServerTime(true);
            }
        }
    }
    
    void OnEnable()
    {
		DailyRewardManager._dailyReward += Handle_dailyReward;
    }

    void OnDisable()
    {
        DailyRewardManager._dailyReward -= Handle_dailyReward;
    }

	void Handle_dailyReward(bool isOpen)
    {
        if (isOpen)
        {            
            DataRead.getInstance().getOtherDataManager().timeData.networkCheck(() =>
            {
                this.CheckServerTime();                
            }, null);
            
        }
        else
            GroupSwitch(false);
    }   

    void CheckServerTime(bool isStartCall = false)
    {        
        totalSeconds = DataRead.getInstance().getOtherDataManager().timeData.getTimeStamp();
        // Wraps a stale index first: with 7 slots, a stored 7 becomes 0 and every tick is cleared.
        if (GetDailyId() >= rewards.Count)
        {
            ResetDailyId();
        }
        for (int i = 0; i < rewards.Count; i++)
        {            
            Transform rewardGet = rewards[i].transform.FindChild("getIcon");
            // Days before the current index are already claimed, so DailyID 3 ticks slots 0, 1 and
            // 2.
            if(i < GetDailyId())
            {
                rewardGet.gameObject.SetActive(true);
            }
            else
                rewardGet.gameObject.SetActive(false);
        }

        DateTime compareTime = SlashTools.UnixTimeStampToDateTime(totalSeconds);
        DateTime lastTime = GetLastDate();

        // Compares dates only, so the button shows on any calendar day other than the last
        // claim's.
        if (compareTime.Date != lastTime.Date)
        {
            rewardButton.SetActive(true);
        }
        else
            rewardButton.SetActive(false);

        GroupSwitch(true);                 
    }

    public void SpawnGetIcon(Transform target)
    {
        Transform getIcon = target.FindChild("getIcon");
        getIcon.gameObject.SetActive(true);        
    }

    public void RewardButton()
    {
        DataRead.getInstance().getOtherDataManager().timeData.networkCheck( () =>
        {
            // Read before SetDailyID, so the grant, the tick and the effect all use the day just
            // claimed.
            int dailyId = GetDailyId();
            SignData rewardData = DataRead.getInstance().getSignDataManager().getSignDataByDayIndex(dailyId);
            GetReward(rewardData);

            // Uses totalSeconds from the last CheckServerTime, so the panel must have been opened
            // first.
            SetLastDate();
            rewardButton.SetActive(false);

            SetDailyID();
            // Needs a scene object with this name that carries a ParticleSystem.
            GameObject effect = GameObject.Find("DailyRewardEffect");
            effect.transform.position = new Vector3(rewards[dailyId].transform.position.x,
                rewards[dailyId].transform.position.y, effect.transform.position.z);
            effect.GetComponent<ParticleSystem>().Play();
            AudioManager.OnAudioPlay("Purchase", 1f, 2f, false, 0f);

            DailyRewardManager.SetDailyReward();

        }, null);
    }

    public void GetReward(SignData signData)
    {
        DataRead.getInstance().AddResource(signData.itemType,signData.itemId,signData.num);   
        SpawnGetIcon(rewards[GetDailyId()]);
    }

    public void CloseButton()
    {
        DailyRewardManager.OnDailyReward(false);
        AudioManager.OnAudioPlay("Button01", 1f, 1f, false, 0f);
    }

    DateTime GetLastDate()
    {
        // With no stored claim, the default date differs from any current server date, so the
        // first visit counts as a new day.
        return DateTime.Parse(TactilePlayerData.GetString("DailyLastDate", "1970-11-11 11:11:11"));        
    }

    void SetLastDate()
    {
        DateTime today = SlashTools.UnixTimeStampToDateTime(totalSeconds);
        String time = today.ToShortDateString() + " 00:00:00";
        TactilePlayerData.SetString("DailyLastDate", time);
    }

    int GetDailyId()
    {
        return TactilePlayerData.GetInt("DailyID");
    }
    void SetDailyID()
    {
        // Advances and then wraps: with 7 slots, 6 becomes 7 and then 0.
        TactilePlayerData.SetInt("DailyID", TactilePlayerData.GetInt("DailyID") + 1);
        if (GetDailyId() >= rewards.Count)
        {
            ResetDailyId();
        }
    }

    void ResetDailyId()
    {
        TactilePlayerData.SetInt("DailyID", 0); 
    }
    

    void GroupSwitch(bool isOpen)
    {
        if (isOpen)
            StartCoroutine(SlashTools.BackGroundSwitch(backGround, 0.75f));
        else
            StartCoroutine(SlashTools.BackGroundSwitch(backGround, 0f));
        transform.FindChild("Group").gameObject.SetActive(isOpen);
    }
}
