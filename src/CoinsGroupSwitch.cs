/*
 * Switches which currency display is visible as menus open and close. OnEnable subscribes handlers
 * to menu, potion, equip-shop and skill events, and OnDisable removes the same handlers. Each
 * handler toggles coinsGroup, coins and skillStones. The equip shop, upgrade and potion-upgrade
 * screens show coins in place of coinsGroup, and skill upgrade swaps coins for skillStones until
 * it finishes. The hub and player-set events go to an empty handler.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CoinsGroupSwitch : MonoBehaviour {

	public GameObject coinsGroup;
	public GameObject coins;
	public GameObject skillStones;
	
	void OnEnable () {
		// Hub and player-set events share one handler whose body is empty.
		MenuManager._showHub += new MenuManager.ShowHub(Handle_playerSet);
		MenuManager._playerSet += new MenuManager.PlayerSet(Handle_playerSet);
		PotionManager._openPotionShop += new PotionManager.OpenPotionShop(Handle_openPotionShop);
		MenuManager._skillUpgrade += new MenuManager.SkillUpgrade(Handle_skillUpgrade);
		MenuManager._skillUpgradeFinished  += new MenuManager.SkillUpgradeFinished(Handle_skillUpgradeFinished);
		EquipShopManager._openEquipShop += new EquipShopManager.OpenEquipShop(Handle_openEquipShop);
		EquipShopManager._closeEquipShop += new EquipShopManager.CloseEquipShop(Handle_closeEquipShop);
        MenuManager._showUpgrade += new MenuManager.ShowUpgradeHandler(Handle_showUpgrade);
        PotionManager._openPotionUpgrade += new PotionManager.OpenPotionUpgrade(Handle_openPotionUpgrade);
	}

    void Handle_openPotionUpgrade(bool isOpen)
    {
        if (isOpen)
        {
            // Opening hides coinsGroup and shows coins, while closing hides both.
            // Handle_showUpgrade differs on close, where it restores coinsGroup.
            coinsGroup.SetActive(!isOpen);
            coins.SetActive(isOpen);
        }
        else
        {
            coinsGroup.SetActive(isOpen);
            coins.SetActive(isOpen);
        }
    }

    void Handle_showUpgrade(bool isOpen)
    {
        coinsGroup.SetActive(!isOpen);
        coins.SetActive(isOpen);
    }

	void Handle_closeEquipShop(){
		coinsGroup.SetActive(true);
		coins.SetActive(false);
	}
	
	void Handle_openEquipShop(List<EquipSellInfo> equipList, string shopName){
		coinsGroup.SetActive(false);
		coins.SetActive(true);
	}
	
	void Handle_skillUpgradeFinished (){
		coins.SetActive(true);
		skillStones.SetActive(false);
	}
	
	void Handle_skillUpgrade(Characters _characters, SkillType _skillType){
		coins.SetActive(false);
		skillStones.SetActive(true);
	}
	
	void Handle_openPotionShop(bool open){
		// Only coinsGroup changes; coins keeps whatever state the previous event left.
		coinsGroup.SetActive(!open);
	}
	
	void Handle_playerSet(bool isOpen){
		
	}

	void OnDisable(){
		// Removal passes new delegates over the same methods, which C# delegate equality matches,
		// so each subscription made in OnEnable is removed.
		MenuManager._showHub -= new MenuManager.ShowHub(Handle_playerSet);
		MenuManager._playerSet -= new MenuManager.PlayerSet(Handle_playerSet);
		PotionManager._openPotionShop -= new PotionManager.OpenPotionShop(Handle_openPotionShop);
		MenuManager._skillUpgrade -= new MenuManager.SkillUpgrade(Handle_skillUpgrade);
		MenuManager._skillUpgradeFinished  -= new MenuManager.SkillUpgradeFinished(Handle_skillUpgradeFinished);
		EquipShopManager._openEquipShop -= new EquipShopManager.OpenEquipShop(Handle_openEquipShop);
		EquipShopManager._closeEquipShop -= new EquipShopManager.CloseEquipShop(Handle_closeEquipShop);
        MenuManager._showUpgrade -= new MenuManager.ShowUpgradeHandler(Handle_showUpgrade);
        PotionManager._openPotionUpgrade -= new PotionManager.OpenPotionUpgrade(Handle_openPotionUpgrade);
	}
}
