using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Skill info box shown while a skill icon is hovered in battle.
/// </summary>
public class SkillInfoSwitch : MonoBehaviour {

	public Text nameText;
	public Text levelText;
	public Text infoText;

	public void SetSkillInfos(Characters character, SkillType skillType){
		SkillData skill = new SkillData(character, skillType);
		nameText.text = skill.name;
		levelText.text = "Lv." + skill.level.ToString("00");
		infoText.text = skill.info;
	}
}
