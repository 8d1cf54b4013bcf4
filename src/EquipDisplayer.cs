using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Item tip: name, level, stars and stats of an equipment item, with the buttons that fit where the
/// selected item sits (in the backpack or worn by the hero).
/// </summary>
public class EquipDisplayer : MonoBehaviour {

	public Text nameText;
	public Text levelText;
	public Text propertyText;
	public Image icon;
	public GameObject dressedMark;

	public GameObject dressButton;
	public GameObject dressOffButton;
	public GameObject upgradeButton;
	public GameObject advanceButton;
	public GameObject resolveButton;
	public GameObject fragmentFromButton;

	MyEquip equip;
	bool isHeroItem;

	/// <summary>
	/// Shows the item with every button hidden; ShowSelectPackageItem and ShowSelectHeroItem then
	/// add the buttons.
	/// </summary>
	public void Display(MyEquip _equip, bool isDressed){
		equip = _equip;
		EquipData data = equip.getEquipData();
		nameText.text = data.name;
		levelText.text = getLevelText(equip);
		propertyText.text = getPropertyText(equip);
		if (icon) {
			SlashTools.SetSprite(icon, data.model);
		}
		setActive(dressedMark, isDressed);
		setActive(dressButton, false);
		setActive(dressOffButton, false);
		setActive(upgradeButton, false);
		setActive(advanceButton, false);
		setActive(resolveButton, false);
		setActive(fragmentFromButton, false);
	}

	/// <summary>
	/// An item from the table (level rewards): shown as a new, unlevelled item.
	/// </summary>
	public void Display(Equips _equips){
		Display(MyEquip.getTestMyEquip(_equips.model), false);
	}

	/// <summary>
	/// A fragment offers where it drops; strengthen stones offer nothing; other items offer to be
	/// worn (when the hero's class may), upgraded (above white), advanced and dismantled (when they
	/// have a fragment).
	/// </summary>
	public void ShowSelectPackageItem(MyEquip _equip){
		equip = _equip;
		isHeroItem = false;
		EquipData data = equip.getEquipData();
		if (data.equipType == EquipType.Fragment) {
			setActive(fragmentFromButton, true);
		} else if (data.equipType != EquipType.Strengthen) {
			setActive(dressButton, InvertroyManager.canEquip(data.getEquips()));
			setActive(upgradeButton, data.quality > 1);
			setActive(advanceButton, data.resolvedFragmentId != 0);
			setActive(resolveButton, data.resolvedFragmentId != 0);
		}
	}

	public void ShowSelectHeroItem(MyEquip _equip){
		equip = _equip;
		isHeroItem = true;
		EquipData data = equip.getEquipData();
		setActive(dressOffButton, true);
		setActive(upgradeButton, data.quality > 1);
		setActive(advanceButton, data.resolvedFragmentId != 0);
	}

	public void DressButton(){
		InvertroyManager.dressEquip(equip);
		InvertroyManager.ClearSelectSlot();
	}

	public void DressOffButton(){
		InvertroyManager.dressOffEquip(equip);
		InvertroyManager.ClearSelectSlot();
	}

	public void UpgradeButton(){
		if (isHeroItem) {
			InvertroyManager.selectEquipUpFromHero();
		} else {
			InvertroyManager.selectEquipUpFromPackage();
		}
		InvertroyManager.ClearSelectSlot();
	}

	public void AdvanceButton(){
		InvertroyManager.OnShowItemAdvanced(equip);
	}

	public void ResolveButton(){
		InvertroyManager.OnShowItemResolved(equip);
	}

	public void FragmentFromButton(){
		InvertroyManager.OnShowFragmentFromInfo(equip);
	}

	/// <summary>
	/// "Lv.3" followed by one ★ per star.
	/// </summary>
	public static string getLevelText(MyEquip equip){
		return "Lv." + equip.level + " " + new string('★', equip.star);
	}

	/// <summary>
	/// One line per non-zero stat, with the level and star bonuses applied.
	/// </summary>
	public static string getPropertyText(MyEquip equip){
		ExtraProperty ep = equip.getProperty();
		string text = string.Empty;
		if (ep.danmage.y > 0) text += "伤害 " + ep.danmage.x + "-" + ep.danmage.y + "\n";
		if (ep.magicDanmage.y > 0) text += "魔法伤害 " + ep.magicDanmage.x + "-" + ep.magicDanmage.y + "\n";
		if (ep.hp > 0) text += "生命 " + ep.hp + "\n";
		if (ep.str > 0) text += "力量 " + ep.str + "\n";
		if (ep.agi > 0) text += "敏捷 " + ep.agi + "\n";
		if (ep.mag > 0) text += "智力 " + ep.mag + "\n";
		if (ep.sta > 0) text += "体力 " + ep.sta + "\n";
		if (ep.cirtRate > 0) text += "暴击 " + ep.cirtRate + "%\n";
		if (ep.expMult > 0) text += "经验加成 " + ep.expMult + "%\n";
		return text.TrimEnd('\n');
	}

	static void setActive(GameObject go, bool isActive){
		if (go) {
			go.SetActive(isActive);
		}
	}
}
