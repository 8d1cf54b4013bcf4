using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Hero class selector on the hero settings screen. It shows one hero at a time under displayRoot: the
/// lineup's own hero objects (ObjectBuffer), which the lineup takes back when it opens again. The
/// shown hero is the inventory's character and the one the panels hear of (MenuManager._playerSwitch);
/// the skill icons open the skill upgrade panel for it.
/// </summary>
public class PlayerClassSwitch : MonoBehaviour {

	public Transform displayRoot;
	public Text nameText;

	// The lineup's order (PlayerCreatorManager.addPlayers).
	static readonly string[] heroes = { "Warrior", "Mage", "Archer", "Assassin" };
	int index;
	[HideInInspector]
	public Players current;

	void OnEnable(){
		Show();
	}

	public void RightButton(){
		ScrollViewManager.OnScrollStart();
		index = (index + 1) % heroes.Length;
		Show();
		ScrollViewManager.OnMoveRight();
	}

	public void LeftButton(){
		ScrollViewManager.OnScrollStart();
		index = (index + heroes.Length - 1) % heroes.Length;
		Show();
	}

	void Show(){
		GameObject hero = ObjectBuffer.InstantiateObject(heroes[index], true);
		if (current != null && current.gameObject != hero && current.transform.parent == displayRoot) {
			current.gameObject.SetActive(false);
		}
		hero.transform.SetParent(displayRoot);
		hero.transform.localPosition = Vector3.zero;
		current = hero.GetComponent<Players>();
		nameText.text = current.character.ToString();
		InvertroyManager.SetCharacter(current.character);
		MenuManager.OnPlayerSwitch(current, hero.GetComponent<CharacterLocalization>());
	}

	/// <summary>
	/// skill is the SkillType number (1 to 3) of the icon.
	/// </summary>
	public void SkillButton(int skill){
		MenuManager.OnSkillUpgrade(current.character, (SkillType)skill);
		AudioManager.OnAudioPlay("Button01", 1, 1, false, 0);
	}
}
