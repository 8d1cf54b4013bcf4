/*
 * Button handlers for the menu and battle UI. Each one switches which UIController cameras or
 * manager panels are shown, and most then play a sound through AudioManager. Many handlers first
 * check tutorial state and return early: some check the OtherDataManager tutorial flag, others
 * check Manager.TargetLevel against HelpManager step flags unless SlashTools.cancelTutorial is
 * set. The Jump methods write the static Home.target and then load the level named "Home". The
 * class keeps no fields of its own and works only through static state and singletons shared with
 * other classes.
 */
using Holoville.HOTween;
using UnityEngine;
using UnityEngine.UI;

public class Settings : MonoBehaviour
{

	public void CharacterButton ()
	{
		// At target levels 2 to 5, the character screen is blocked once that level's tutorial step
		// is done. This is the reverse of LevelButton's gates, which block while the step is not
		// done. For example, TargetLevel 4 with HasFinishedLevelUp equal to 1 returns here unless
		// cancelTutorial is true.
		if (Manager.TargetLevel == 2 && HelpManager.HasFinishedEquip == 1 && !SlashTools.cancelTutorial) {
			return;
		}
		if (Manager.TargetLevel == 3 && HelpManager.HasFinishedSkillStoneTip () && !SlashTools.cancelTutorial) {
			return;
		}
		if (Manager.TargetLevel == 4 && HelpManager.HasFinishedLevelUp == 1 && !SlashTools.cancelTutorial) {
			return;
		}
		if (Manager.TargetLevel == 5 && HelpManager.HasUnlockPlayer == 1 && !SlashTools.cancelTutorial) {
			return;
		}
		// Closes the player select and main UI cameras around showing player info, so that only
		// the info screen stays up.
		UIController.Instance.closePlayerSelectCamera ();
		UIController.Instance.showPlayerInfoCamera ();
		UIController.Instance.closeUICamera ();
		AudioManager.OnAudioPlay ("CharacterButton", 1, 2, false, 0);

	}

	public void JumpEquipGuide ()
	{
		// This method and JumpPlayerInfoEquip reset Time.timeScale to MySettings.NormalScale
		// before loading. The other Jump methods leave the current time scale unchanged.
		Time.timeScale = MySettings.NormalScale;
		// The target is written before LoadingLevel is called, so it is already set when the level
		// load begins.
		Home.target = JumpHomeTarget.Equip_Guide;
		LoadingManager.LoadingLevel ("Home");
	}

	public void JumpPlayerInfoEquip ()
	{
		Time.timeScale = MySettings.NormalScale;
		Home.target = JumpHomeTarget.PlayerInfo_Equip;
		LoadingManager.LoadingLevel ("Home");
		
	}

	public void JumpPlayerInfoSkill ()
	{
		// Unlike the two Jump methods above, this one does not touch Time.timeScale.
		Home.target = JumpHomeTarget.PlayerInfo_Skill;
		LoadingManager.LoadingLevel ("Home");
		
	}

	public void JumpPlayerToChest ()
	{
		Home.target = JumpHomeTarget.Chest;
		LoadingManager.LoadingLevel ("Home");
	}

	public void JumpInfinityBattle ()
	{
		Home.target = JumpHomeTarget.InfinityBattle;
		LoadingManager.LoadingLevel ("Home");
	}

	public void upEquipBackToCharacter ()
	{
		// Returns from the equip upgrade screen to player info, the reverse of UpEquipButton for
		// these two cameras.
		UIController.Instance.closeUpEquipCamera ();
		UIController.Instance.showPlayerInfoCamera ();
		AudioManager.OnAudioPlay ("CharacterButton", 1, 2, false, 0);
	}

	public void TavernButton ()
	{
		UIController.Instance.showPlayerSelectCamera ();
		AudioManager.OnSwitchMenuMusic ("PlayerSet", 1);
	}
	
	public void TavernCloseButton ()
	{
		UIController.Instance.closePlayerSelectCamera ();
		AudioManager.OnSwitchMenuMusic ("Menu", 1);
	}

	public void RestartButton ()
	{
		// Sets isToCamp first, so the flag is already true when the Home load begins. MenuButton
		// loads the same level without setting it.
		Manager.isToCamp = true;
		LoadingManager.LoadingLevel ("Home");
	}

	public void MenuButton ()
	{
		LoadingManager.LoadingLevel ("Home");
	}

	public void PotionBagButton ()
	{
		// The potion bag stays closed on target levels 1 and 3 unless the tutorial was cancelled.
		// Every other level opens it.
		if (Manager.TargetLevel == 1 || Manager.TargetLevel == 3) {
			if (!SlashTools.cancelTutorial) {
				return;
			}
		}
			
		Manager.Level.OnOpenPotionBag (true);	
		AudioManager.OnAudioPlay ("BagOpen", 1, 1, false, 0);
	}


	public void UpgradeButton ()
	{
		MenuManager.OnShowUpgrade (true);
		AudioManager.OnAudioPlay ("BagOpen", 1, 1, false, 0);
	}

	public void SettingBUtton ()
	{
		// While the tutorial is active, settings cannot be opened. The same early return guards
		// many of the handlers below.
		if (DataRead.getInstance ().getOtherDataManager ().isTutorial ()) {
			return;
		}
		MenuManager.OnSettings (true);
		AudioManager.OnAudioPlay ("Button01", 1, 1, false, 0);

	}

	public void PotionShopButton ()
	{
		PotionManager.OnOpenPotionShop (true);
		AudioManager.OnAudioPlay ("BagOpen", 1, 1, false, 0);
	}

	public void SroreButton (bool isDiamond = true)
	{
		// The store is unavailable below target level 6 unless the tutorial was cancelled. For
		// example, TargetLevel 5 returns, while TargetLevel 6 opens the store.
		if (Manager.TargetLevel < 6 && !SlashTools.cancelTutorial) {
			return;
		}
		// isDiamond defaults to true, so a call with no argument opens the diamond store. The
		// third argument is passed as null.
		MenuManager.OnStore (true, isDiamond, null);
		AudioManager.OnAudioPlay ("Button01", 1, 1, false, 0);
		AnalyseUtil.firstOpenDiamondShop ();
		
	}

	public void UpEquipButton ()
	{
		// Closes the player info, player select and main UI cameras before showing the upgrade
		// camera.
		UIController.Instance.closePlayerInfoCamera ();
		UIController.Instance.closePlayerSelectCamera ();
		UIController.Instance.closeUICamera ();
		UIController.Instance.showUpEquipCamera ();
		AnalyseUtil.firstOpenEquipUpgrade ();
	}

	public void SupporButton ()
	{
		string sub = "Tell us what you think";
		string body = "I really like this game!";
		if (Application.systemLanguage == SystemLanguage.Chinese) {
			sub = "标题";
			body = "告诉我们你的想法或建议";
		}
	}

	public void GameCenterButton ()
	{
		// Opens the leaderboard with no tutorial check.
		MyGameCenter.ShowLeaderboard ();
	}

	public void DifficultyButton ()
	{
		MenuManager.OnDifficulty (true);
		AudioManager.OnAudioPlay ("Button01", 1, 1, false, 0);
	}

	public void ResetSpButton ()
	{
		if (DataRead.getInstance ().getOtherDataManager ().isTutorial ()) {
			return;
		}
		MenuManager.OnResetSp (true);
		AudioManager.OnAudioPlay ("Button01", 1, 1, false, 0);
	}

	public void PackageButton ()
	{
		// Opens the package with index 0 and no tutorial check.
		MenuManager.OnOpenPackage (0);
		AudioManager.OnAudioPlay ("Button01", 1, 1, false, 0);
	}

	public void GiftButton ()
	{
		if (DataRead.getInstance ().getOtherDataManager ().isTutorial ()) {
			return;
		}
		UIController.Instance.showGiftCamera ();
		AudioManager.OnAudioPlay ("Button01", 1, 1, false, 0);
		AnalyseUtil.firstOpenGiftPanel ();
	}

	public void MissionButton ()
	{
		if (DataRead.getInstance ().getOtherDataManager ().isTutorial ()) {
			return;
		}
		UIController.Instance.showMissionCamera ();
		AudioManager.OnAudioPlay ("Button01", 1, 1, false, 0);
	}

	public void ChestButton ()
	{
		if (DataRead.getInstance ().getOtherDataManager ().isTutorial ()) {
			return;
		}
		UIController.Instance.showChestCamera ();
		AudioManager.OnAudioPlay ("Button01", 1, 1, false, 0);
	}

	public void BlackMarketButton ()
	{
		if (DataRead.getInstance ().getOtherDataManager ().isTutorial ()) {
			return;
		}
		UIController.Instance.showBlackMarketCamera ();
		AudioManager.OnAudioPlay ("Button01", 1, 1, false, 0);
	}

	public void RankButton ()
	{
		if (DataRead.getInstance ().getOtherDataManager ().isTutorial ()) {
			return;
		}
		UIController.Instance.showRankCamera ();
		AudioManager.OnAudioPlay ("Button01", 1, 1, false, 0);
	}

	public void KeysRewardButton ()
	{
		KeyRewardsManager.OnKeyRewardInterface (true);
		AudioManager.OnAudioPlay ("Button01", 1, 1, false, 0);
	}

	public void ExtraGroupButton ()
	{
		MenuManager.OnExtraGroup (true);
		AudioManager.OnAudioPlay ("Button01", 1, 1, false, 0);
	}

	public void ArenaButton ()
	{
		ArenaManager.OnOpenArena (true);
		AudioManager.OnAudioPlay ("Button01", 1, 1, false, 0);
	}

	public void DailyRewardButton ()
	{
		if (DataRead.getInstance ().getOtherDataManager ().isTutorial ()) {
			return;
		}
		DailyRewardManager.OnDailyReward (true);
		AudioManager.OnAudioPlay ("Button01", 1, 1, false, 0);
	}

	public void PetButton ()
	{
		if (DataRead.getInstance ().getOtherDataManager ().isTutorial ()) {
			return;
		}
		UIController.Instance.showPetCamera ();
		AudioManager.OnAudioPlay ("Button01", 1, 1, false, 0);
		AnalyseUtil.firstOpenPetPanel ();
	}

	public void LevelButton ()
	{
		// Each gate blocks entering levels while that target level's tutorial step is unfinished,
		// unless the tutorial was cancelled. Target level 5 has two gates, so both HasUnlockPlayer
		// and HasPlayerToBattle must be nonzero to proceed.
		if (Manager.TargetLevel == 2 && HelpManager.HasFinishedEquip == 0 && !SlashTools.cancelTutorial) {
			return;
		}
		if (Manager.TargetLevel == 3 && !HelpManager.HasFinishedSkillStoneTip () && !SlashTools.cancelTutorial) {
			return;
		}
		if (Manager.TargetLevel == 4 && HelpManager.HasFinishedLevelUp == 0 && !SlashTools.cancelTutorial) {
			return;
		}
		if (Manager.TargetLevel == 5 && HelpManager.HasUnlockPlayer == 0 && !SlashTools.cancelTutorial) {
			return;
		}
		if (Manager.TargetLevel == 5 && HelpManager.HasPlayerToBattle == 0 && !SlashTools.cancelTutorial) {
			return;
		}
		// Shows the level camera and closes the main UI and player select cameras that
		// CharacterButton and TavernButton open.
		UIController.Instance.showLevelCamera ();
		UIController.Instance.closeUICamera ();
		UIController.Instance.closePlayerSelectCamera ();
		AudioManager.OnAudioPlay ("Button01", 1, 1, false, 0);

		// Takes the first object returned for the "GuideBackGround" tag and hides it by scaling it
		// to zero. If no object has that tag, indexing the empty array throws.
		GameObject bg = GameObject.FindGameObjectsWithTag ("GuideBackGround") [0];
		bg.transform.localScale = Vector3.zero;


	}

	public void LevelBackButton ()
	{
		if (DataRead.getInstance ().getOtherDataManager ().isTutorial ()) {
			return;
		}
		// Undoes LevelButton by closing the level camera and restoring the main UI and player
		// select cameras.
		UIController.Instance.closeLevelCamera ();
		UIController.Instance.showUICamera ();
		UIController.Instance.showPlayerSelectCamera ();
	}

	public void BounceButtonClick (GameObject go)
	{
		// The current scale is captured first so the tween can return the object to it.
		Vector3 sourceScale = go.transform.localScale;
		// Snaps to a uniform 1.1 scale and then tweens back to the captured scale over 0.25
		// seconds with EaseInBack. For example, a button at scale one pops to 1.1 and settles back
		// to one.
		go.transform.localScale = Vector3.one * 1.1f;
		HOTween.To (go.transform, 0.25f, new TweenParms ().Prop ("localScale", sourceScale).Ease (EaseType.EaseInBack));
	}

	public void closeTowerPanel ()
	{
		// Closes only the tower camera and restores no other camera.
		UIController.Instance.closeTowerCamera ();
	}

	public void towerPanelButton ()
	{
		if (DataRead.getInstance ().getOtherDataManager ().isTutorial ()) {
			return;
		}
		UIController.Instance.showtowerCamera ();
		AudioManager.OnAudioPlay ("Button01", 1, 1, false, 0);
	}


	public void closeTreasurePanel ()
	{
		UIController.Instance.closeTreasureCamera ();
		// Restores the player select camera that TreasurePanelButton closes.
		UIController.Instance.showPlayerSelectCamera ();
	}

	public void TreasurePanelButton ()
	{
		if (DataRead.getInstance ().getOtherDataManager ().isTutorial ()) {
			return;
		}
		// Hides player select before showing the treasure camera, and closeTreasurePanel brings it
		// back.
		UIController.Instance.closePlayerSelectCamera ();
		UIController.Instance.showTreasureCamera ();
		AudioManager.OnAudioPlay ("Button01", 1, 1, false, 0);
	}

	public void InfinityBattleButton ()
	{
		if (DataRead.getInstance ().getOtherDataManager ().isTutorial ()) {
			return;
		}
		MenuManager.OnInfinityBattle (true);
		AudioManager.OnAudioPlay ("Button01", 1, 1, false, 0);
	}

	public void EquipGuideButton ()
	{
		if (DataRead.getInstance ().getOtherDataManager ().isTutorial ()) {
			return;
		}
		UIController.Instance.showEquipGuideCamera ();
		AudioManager.OnAudioPlay ("Button01", 1, 1, false, 0);
	}

	public void HeroGiftButton ()
	{
		if (DataRead.getInstance ().getOtherDataManager ().isTutorial ()) {
			return;
		}
		UIController.Instance.showHeroGiftCamera ();
		AudioManager.OnAudioPlay ("Button01", 1, 1, false, 0);
	}
}
