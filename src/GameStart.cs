using UnityEngine;
using System.Collections;

/// <summary>
/// Boot script of the "Start" scene, next to the UIController that persists from there: makes the
/// start-up calls the game's classes expect at launch, then loads the hub.
/// </summary>
public class GameStart : MonoBehaviour {

	/// <summary>
	/// Save key holding the day (yyyyMMdd) of the last launch. The daily resets do not look at the
	/// date themselves, so they run only on the first launch of a day.
	/// </summary>
	const string LoginDayKey = "LoginDay";

	void Awake () {
		// Coming back here (the no-network restart) finds the old controller still alive with its
		// screens. They go now, before this scene's controller sets itself as the instance in its
		// Start.
		if (UIController.Instance != null) {
			UIController.Instance.destoryAll ();
		}

		AdsManager.Init ();
		AnalyseUtil.login ();

		// Server time is not synced yet at launch, so this is the device's day.
		string today = DataRead.getInstance ().getOtherDataManager ().timeData.getTime ().ToString ("yyyyMMdd");
		if (TactilePlayerData.GetString (LoginDayKey) != today) {
			TactilePlayerData.SetString (LoginDayKey, today);
			InfinityBattle.loginInit ();
			MissionManager.refreshMissionStatus ();
			HeroGfitManager.resetShowHeroRule ();
			DailyRewardManager.ClearDailyReward ();
		}
	}

	/// <summary>
	/// After the first frame, once UIController.Start has set the instance Home.Start uses, asks for
	/// the server time and loads Home when its answer (or its failure) is in, so the hub's screens
	/// (the daily sign-in among them) judge the day on server time from the start.
	/// </summary>
	IEnumerator Start () {
		yield return null;
		ServerTimeData timeData = DataRead.getInstance ().getOtherDataManager ().timeData;
		UIController.Instance.refreshServerTime ();
		while (timeData.isGetTiming) {
			yield return null;
		}
		LoadingManager.LoadingLevel ("Home");
	}
}
