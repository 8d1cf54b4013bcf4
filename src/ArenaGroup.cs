/*
 * Shows and hides the arena panel when ArenaManager raises its open event, and runs a daily reset
 * countdown from a server clock. Opening first asks the server for a timestamp, and only a
 * successful reply seeds nowS and shows the panel. Update then advances nowS each frame toward the
 * stored target midnight. Once that target passes, Update stores the next target, resets every
 * child ArenaLevel and clears the refresh flag.
 */
using UnityEngine;
using System;
using Holoville.HOTween;
using cn.bmob.response;
using cn.bmob.io;
using cn.bmob.exception;
using UnityEngine.UI;

public class ArenaGroup : MonoBehaviour {

	public GameObject group;
	public GameObject arenaName;
	public GameObject connectMask;
	Vector3 arenaNameStartPos;

	public Image backGround;
	public Text refreshTime;
	/// <summary>
	/// Server time in seconds, advanced locally. It stays 0 until the first timestamp arrives,
	/// which keeps Update idle.
	/// </summary>
	double nowS;

	// Use this for initialization
	void Awake () {
		group.SetActive(false);
	}

	void Start(){
		arenaNameStartPos = arenaName.transform.position;
	}

	void OnEnable(){
		ArenaManager._openArena += Handle_openArena;
		ArenaManager._refreshArena += Handle_refreshArena;
	}

	void Handle_refreshArena ()
	{
	}

	void Handle_openArena (bool isOpen)
	{
		if (isOpen)
		{
            // Without network the panel does not open, and a tip is shown instead.
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                // Cleared before the request, because the reply is used only if nothing has set it
                // back to true while waiting.
                ArenaManager.CanNotConnect = false;
                connectMask.SetActive(true);

                ServerManager.bmobUnity.Timestamp((TimeStampCallbackData response, BmobException exception) =>
                {

                    connectMask.SetActive(false);
                    if (exception != null)
                    {
                        return;
                    }

                    if (!ArenaManager.CanNotConnect)
                    {
                        CheckServerTime(response.timestamp.Get());
                        GroupSwitch(true);
                    }
                    return;
                });
            }
            else
            {
                SmallTipsManager.OnShowSmallTip(SmallTipType.RequireNetWork);
            }
        }
        else
        {
			GroupSwitch(false);
		}
	}
	void OnDisable(){
		ArenaManager._openArena -= Handle_openArena;
		ArenaManager._refreshArena -= Handle_refreshArena;
	}



	public void CloseButton(){
		ArenaManager.OnOpenArena(false);
		AudioManager.OnAudioPlay("Button01",1f,1f,false,0f);
	}

	public void GroupSwitch(bool isOpen){
		if(isOpen){
			group.SetActive(true);
			// Opening tweens the title to its local origin. Closing tweens its world position back
			// to the one recorded in Start.
			HOTween.To(arenaName.transform,0.2f,new TweenParms().Prop("localPosition",Vector3.zero).Ease(EaseType.EaseOutSine));

			StartCoroutine(SlashTools.BackGroundSwitch(backGround,0.75f));

		}else{
			group.SetActive(false);
			HOTween.To(arenaName.transform,0.2f,new TweenParms().Prop("position",arenaNameStartPos).Ease(EaseType.EaseInSine));
			StartCoroutine(SlashTools.BackGroundSwitch(backGround,0f));
		}
	}

	public void CheckServerTime(int stampTime){
		// An existing target is kept, so one left from an earlier session that has already passed
		// triggers the reset on the first Update.
		if(!TactilePlayerData.HasKey("ArenaTargetDate")){
			SaveTargetDate (stampTime);
		}

		nowS = stampTime;
	}

	void Update(){
		if(nowS > 0){
			nowS += Time.deltaTime;
			DateTime curDate = SlashTools.UnixTimeStampToDateTime((int)nowS);
			DateTime tageDate = DateTime.Parse(TactilePlayerData.GetString("ArenaTargetDate"));
			TimeSpan timeSpan = tageDate.Subtract(curDate);

			refreshTime.text = timeSpan.ToString();
			
			// Once the target passes, the next target is computed from the current nowS. Passing
			// true to GetComponentsInChildren also resets inactive levels.
			if(timeSpan.TotalSeconds < 0){
				SaveTargetDate((long)nowS);

				ArenaLevel[] levels = GetComponentsInChildren<ArenaLevel>(true);
				foreach(ArenaLevel level in levels){
					level.ResetChallengeTimes();
				}

				if(ArenaManager.HasRefreshArena()){
					ArenaManager.ResetRefreshArena();
				}
			}
		}
	}
	void SaveTargetDate(long stampTime){
		DateTime newTarget = SlashTools.UnixTimeStampToDateTime(stampTime);
		newTarget = newTarget.AddDays(1);
		// Example: a timestamp at 15:00 on day D yields "<short date of D+1> 00:00:00", the next
		// midnight.
		string targetStr = newTarget.ToShortDateString() + " 00:00:00";

		TactilePlayerData.SetString("ArenaTargetDate",targetStr);
	}

	public void RefreshButton(){
		if(PlayerData.MyDiamonds >= 10){
			ArenaManager.SetRefreshArena();
			PlayerData.SaveDiamonds(0,10);
		}else{
			SmallTipsManager.OnShowNotEnoughGroup(ResourceType.Diamonds,true);
		}
	}
}
