using UnityEngine;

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
	/// Home is loaded at the end of this first frame, once UIController.Start has set the instance
	/// Home.Start uses.
	/// </summary>
	void Start () {
		LoadingManager.LoadingLevel ("Home");
	}
}
