/*
 * Drives one arena level button. Its saved challenge count is keyed by the GameObject's name, so
 * renaming it starts a fresh count.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArenaLevel : MonoBehaviour {

	public LevelInfos levelinfo;

	public int needKeys;

	public Text timesText;

	public GameObject buttonMask;
	// Use this for initialization
	void Awake () {
		levelinfo.PreInit (levelinfo.levelID);
		levelinfo.Init (levelinfo.levelID);
	}

    void OnEnable() {
        // On the first enable ever for this name, the count is reset and a "<name>Init" flag of 1
        // keeps it from resetting again.
        if (TactilePlayerData.GetInt(gameObject.name + "Init") == 0)
        {
            PlayerData.ResetChallengeTimes(gameObject.name);
            TactilePlayerData.SetInt(gameObject.name + "Init", 1);
        }
            RefreshInfo();
            ArenaManager._refreshArena += Handle_refreshArena;
    }

    void Handle_refreshArena (){
		PlayerData.ResetChallengeTimes(gameObject.name);
		RefreshInfo();
	}

    void OnDisable() {
        ArenaManager._refreshArena -= Handle_refreshArena;
    }

    public void ButtonClick()
    {
        // needKeys is checked against diamonds. The level is set on Manager before the Level scene
        // loads, and then the cost and the challenge are recorded.
        if (PlayerData.MyDiamonds >= needKeys)
        {
            Manager.levelInfo = levelinfo;
            Manager.levelId = levelinfo.levelID;
            LoadingManager.LoadingLevel("Level");
            PlayerData.SaveDiamonds(0, needKeys);
            PlayerData.SetChallengeTimes(gameObject.name);
        }
        else
        {
            SmallTipsManager.OnShowSmallTip(SmallTipType.NotEnoughDiamonds);
        }

    }

	void DisableButton(bool isEnable){
        buttonMask.SetActive(isEnable);
	}

	void RefreshInfo(){
		timesText.text = PlayerData.GetChallengeTimes(gameObject.name).ToString("0");
		// The mask is shown when no challenges remain, and also for negative counts.
		if(PlayerData.GetChallengeTimes(gameObject.name) <= 0){
			DisableButton(true);
		}else{
			DisableButton(false);
		}
    }

    public void ResetChallengeTimes() {
        PlayerData.ResetChallengeTimes(gameObject.name);
        RefreshInfo();
    }
}
