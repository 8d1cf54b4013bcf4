/*
 * Keeps its fields in step with one hero through MenuManager events. It listens only while
 * enabled, takes the hero from _playerSwitch or classSwitch.current, and redraws on _refreshData
 * for that hero. Each change it makes ends with OnRefreshData, so every listener redraws from one
 * call. Purchases wait on PromptView, whose answer arrives later in sureUnlock or sureReset.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Small hero-info panel on the hero settings screen: the shown hero's level, stats with its
/// equipment, and unspent stat points. The add buttons spend one point each
/// (MenuManager._addStats); a locked hero offers its unlock for coins instead (after a prompt,
/// MenuManager._unlockPlayer / _unlockPlayerFinished); a stats reset (MenuManager._resetSp, from
/// Settings.ResetSpButton) gives every point back for resetPrice diamonds.
/// </summary>
public class PlayerSmallInfoSwitch : MonoBehaviour {

	public PlayerClassSwitch classSwitch;
	public Text levelText;
	public Text strText;
	public Text agiText;
	public Text magText;
	public Text staText;
	public Text spText;
	public Text powerText;
	public GameObject addButtons;
	public GameObject unlockButton;
	public Text unlockPriceText;
	/// <summary>
	/// Diamond cost of a stats reset; it is shown in the prompt and checked against
	/// PlayerData.MyDiamonds, and it can be set per instance in the inspector.
	/// </summary>
	public int resetPrice = 50;

	Players player;

	void OnEnable(){
		MenuManager._playerSwitch += Handle_playerSwitch;
		MenuManager._refreshData += Handle_refreshData;
		MenuManager._resetSp += Handle_resetSp;
		// Catches up with a hero chosen while the panel was disabled, since a _playerSwitch raised
		// then was not heard.
		if (classSwitch.current != null) {
			Handle_playerSwitch(classSwitch.current, null);
		}
	}

	void OnDisable(){
		MenuManager._playerSwitch -= Handle_playerSwitch;
		MenuManager._refreshData -= Handle_refreshData;
		MenuManager._resetSp -= Handle_resetSp;
	}

	void Handle_playerSwitch(Players _player, CharacterLocalization localization){
		player = _player;
		player.player.LoadExtraProperty();
		Refresh();
	}

	void Handle_refreshData(Players _player){
		// This is a reference comparison, so only a refresh for the hero shown here causes a
		// redraw.
		if (_player == player) {
			Refresh();
		}
	}

	void Refresh(){
		PlayerProptery p = player.player;
		levelText.text = "Lv." + p.lv;
		strText.text = p.strength.ToString();
		agiText.text = p.agility.ToString();
		magText.text = p.magic.ToString();
		staText.text = p.stamina.ToString();
		spText.text = p.spPoints.ToString();
		powerText.text = p.getCombatPower().ToString();
		// The stat buttons show only for an unlocked hero with points left, so 0 points hides
		// them; a locked hero gets the unlock button instead.
		addButtons.SetActive(p.IsUnlock() && p.spPoints > 0);
		unlockButton.SetActive(!p.IsUnlock());
		unlockPriceText.text = p.UnlockPrice().ToString();
	}

	public void AddStr(){
		player.player.AddStr();
		statsAdded();
	}

	public void AddAgi(){
		player.player.AddAgi();
		statsAdded();
	}

	public void AddMag(){
		player.player.AddMag();
		statsAdded();
	}

	public void AddSta(){
		player.player.AddSta();
		statsAdded();
	}

	void statsAdded(){
		AudioManager.OnAudioPlay("Button01", 1, 1, false, 0);
		MenuManager.OnAddStats();
		MenuManager.OnRefreshData(player);
	}

	public void UnlockButton(){
		MenuManager.OnUnlockPlayer(player);
		// The hero travels as data, so the answer applies to the hero shown when the prompt
		// opened, even if the panel has switched hero since.
		PromptView.promptTo("提示", "花费" + player.player.UnlockPrice() + "金币解锁该英雄?", "确 定", "取 消", sureUnlock, player);
	}

	void sureUnlock(bool isSure, object data){
		Players target = (Players)data;
		int price = target.player.UnlockPrice();
		// The price is read again when the answer comes; a cancel, or a hero that was unlocked in
		// the meantime, ends here without calling SaveCoins.
		if (!isSure || target.player.IsUnlock()) {
			return;
		}
		// For example, with 300 coins and a price of 500, the not-enough dialog opens and
		// SaveCoins is not called.
		if (PlayerData.MyCoins < price) {
			SmallTipsManager.OnShowNotEnoughGroup(ResourceType.Coins, true);
			return;
		}
		PlayerData.SaveCoins(0, price, GoldCost.UnlockCharacter, target.character.ToString());
		target.player.UnlockPlayer();
		target.removeLocked();
		AudioManager.OnAudioPlay("CharacterButton", 1, 3, false, 0);
		MenuManager.OnUnlockPlayerFinished(target);
		MenuManager.OnRefreshData(target);
	}

	void Handle_resetSp(bool isOpen){
		if (isOpen) {
			PromptView.promptTo("提示", "花费" + resetPrice + "钻石重置属性点?", "确 定", "取 消", sureReset, player);
		}
	}

	void sureReset(bool isSure, object data){
		Players target = (Players)data;
		if (!isSure) {
			return;
		}
		if (PlayerData.MyDiamonds < resetPrice) {
			SmallTipsManager.OnShowNotEnoughGroup(ResourceType.Diamonds, true);
			return;
		}
		PlayerData.SaveDiamonds(0, resetPrice, DiamondCost.ResetSP, target.character.ToString());
		// SaveDiamonds has already run at this point; the stats now go back to the hero's base
		// values held on Players.
		target.player.ResetSp(target.baseStr, target.baseAgi, target.baseMag, target.baseSta);
		MenuManager.OnRefreshData(target);
	}
}
