/*
 * Shows whether a gold or diamond chest can be opened for free and, if not, counts down until it
 * can. On enable, checkFree compares the current timestamp with the last open time saved in
 * TactilePlayerData. It returns the free state and, during the cooldown, stores the remaining
 * seconds in goldSubTime or diamondSubTime. OnEnable uses that result to pick which children of
 * singleBuyButton are visible. It then starts a once-per-second coroutine that rewrites info
 * through secondToTime. Gold is free only while its saved free count is also above zero.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

public class ChestGroup : MonoBehaviour {

	public bool isGold;
	public GameObject singleBuyButton;
	public Text info;
	
	private int goldSubTime;
	private int diamondSubTime;
	/// <summary>
	/// Gold free opens available, also used as the default when chestFreeCount has never been
	/// saved.
	/// </summary>
	private int goldFreeCount = 3;
	/// <summary>
	/// Cooldowns in seconds: 600 is 10 minutes for gold, 79200 is 22 hours for diamond.
	/// </summary>
	private int goldOpenCDTime = 600;
	private int diamondOpenCDTime = 79200;

	// Use this for initialization
	void Start () {
		
	}

    void OnEnable()
    {
        int childCount = singleBuyButton.transform.childCount;
        // checkFree must run before the coroutines start, since it is what fills goldSubTime or
        // diamondSubTime.
        if (checkFree(isGold))
        {
            singleBuyButton.transform.GetChild(0).gameObject.SetActive(true);
            singleBuyButton.transform.GetChild(1).gameObject.SetActive(true);
            // Children 0 and 1 are shown only in the free state; every child from index 2 on is
            // shown only in the paid state.
            for (int i = 2; i < childCount; i++)
            {
                singleBuyButton.transform.GetChild(i).gameObject.SetActive(false);
            }

			if(isGold){
				info.text = "免费次数：" + TactilePlayerData.GetInt("chestFreeCount", goldFreeCount) + "/" + goldFreeCount;
			}else{
				info.text = string.Empty;
			}
        }
        else
        {
            singleBuyButton.transform.GetChild(0).gameObject.SetActive(false);
            singleBuyButton.transform.GetChild(1).gameObject.SetActive(false);
            for (int i = 2; i < childCount; i++)
            {
                singleBuyButton.transform.GetChild(i).gameObject.SetActive(true);
            }
			if(isGold){
				// With no free opens left, gold shows no countdown, since the cooldown ending
				// would not make it free.
				if(TactilePlayerData.GetInt("chestFreeCount", goldFreeCount) > 0){
					info.text = secondToTime(goldSubTime)+ "后免费";
					StartCoroutine("UpdateGoldInfoText");
				}else{
					info.text = string.Empty;
				}
			}else{
				info.text = secondToTime(diamondSubTime)+ "后免费";
				StartCoroutine("UpdateDiamondInfoText");
			}
        }

    }

    void OnDisable()
    {

    }

	private IEnumerator UpdateGoldInfoText(){
		// Counts goldSubTime down once a second and stops at zero; checkFree is not rerun, so the
		// buttons keep their paid layout until the object is enabled again.
		while(goldSubTime > 0){
			yield return new WaitForSeconds(1);
			goldSubTime--;
			info.text = secondToTime(goldSubTime) + "后免费";
		}
	}

	private IEnumerator UpdateDiamondInfoText(){
		while(diamondSubTime > 0){
			yield return new WaitForSeconds(1);
			diamondSubTime--;
			info.text = secondToTime(diamondSubTime)+ "后免费";
		}
	}

	/// <summary>
	/// Hours split out from 60 minutes, so exactly 3600 seconds gives "01:00:00"; 3661 gives
	/// "01:01:01".
	/// </summary>
	private string secondToTime(int second){
		int hours = 0;
		int minute = second / 60;
		int s = second % 60;
		if (minute >= 60){
			hours = minute / 60;
			minute = minute % 60;
		}
		string minuteStr = minute < 10 ? "0" + minute : string.Empty + minute;
		string secondStr = s < 10 ? "0" + s : string.Empty + s;
		// Hours are not capped at 24, so 90000 seconds gives 25:00:00.
		string hourStr = hours < 10 ? "0" + hours : string.Empty + hours;
		return hourStr + ":" + minuteStr + ":" + secondStr;
	}

    public bool checkFree(bool isGold)
    {
        // The current time comes from the game's time data timestamp, not from the device clock.
        int nowTime = DataRead.getInstance().getOtherDataManager().timeData.getTimeStamp();
        DateTime nowDateTime = SlashTools.UnixTimeStampToDateTime(nowTime);
        DateTime lastOpenDateTime = GetLastOpenDate(isGold);//最后一次的时间
        TimeSpan ts = nowDateTime - lastOpenDateTime;

        // Example: gold opened 250 seconds ago gives subTime 250, below 600, so goldSubTime
        // becomes 350 and the chest is not free.
        int subTime = (int)ts.TotalSeconds;

        if (isGold)
        {
            if (subTime < goldOpenCDTime)
            {
                goldSubTime = goldOpenCDTime - subTime;
                return false;
            }
            else
            {
				// Past the cooldown, gold is free only while the saved count is above zero;
				// goldSubTime is left as it was.
				if(TactilePlayerData.GetInt("chestFreeCount", goldFreeCount) > 0){
					return true;
				}
                return false;
            }
        }
        else
        {
            if (subTime < diamondOpenCDTime)
            {
				diamondSubTime = diamondOpenCDTime - subTime;
                return false;
            }
            else
            {
                return true;
            }
        }
    }

    private DateTime GetLastOpenDate(bool isGlod)
    {

        if (isGlod)
        {
            // ChestManager.singleButton saves these keys in yyyy-MM-dd HH:mm:ss form for
            // DateTime.Parse; with no saved value, the far-past fallback makes the elapsed time
            // exceed either cooldown.
            return DateTime.Parse(TactilePlayerData.GetString("goldChestTime", "1970-11-11 11:11:11"));
        }
        else
        {
            return DateTime.Parse(TactilePlayerData.GetString("diamondChestTime", "1970-11-11 11:11:11"));
        }
    }
}
