/*
 * Drives the settings menu: volume sliders, player name and level readouts, navigation buttons,
 * and two sub-panels for changing the head portrait and the player name. MenuManager's settings
 * event opens and closes the whole group, and each open hides both sub-panels and redraws the head
 * background from the saved head. A head choice stays only in curSelectHead until submitNewHead
 * saves it. A new name is saved locally only after the server request returns without an error.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SettingGroup : MonoBehaviour {

	public Image backGround;
	public float test;
	public Slider musicSlider;
	public Slider sfxSlider;
	public GameObject group;
	public GameObject changeHead;
	public GameObject changeName;

	public Text inputName;
	public Text defaultInputName;

	public InputField inputField;
	public Text inputShow;
	public Text powerText;
	public Text levelText;

	public GameObject archerLight;
	public GameObject assassinLight;
	public GameObject warriroLight;
	public GameObject magicLight;

	public GameObject headBg;
	/// <summary>
	/// Pending head choice ("warrior", "archer", "assassin" or "magic") while the head panel is
	/// open; it is persisted only by submitNewHead.
	/// </summary>
	string curSelectHead;

	static Dictionary<string, int> ha;
	/// <summary>
	/// Starts with every panel hidden and fills the sliders and labels once from the current audio,
	/// player, power and level values.
	/// </summary>
	void Start ()
	{
		group.SetActive (false);
		changeHead.SetActive (false);
		changeName .SetActive(false);

		musicSlider.value = AudioManager.musicVolume;
		sfxSlider.value = AudioManager.audioVolume;

		inputShow.text = PlayerData.user.name;
		powerText.text = CombatPowerManager.GetCombatPower().ToString();
		levelText.text = TeamLevelManager.getTeamLevel().ToString();
	}

	/// <summary>
	/// The handler is added here and removed in OnDisable, so the static event never keeps calling
	/// a disabled component.
	/// </summary>
	void OnEnable ()
	{
		MenuManager._settings += Handle_settings;
	}

	/// <summary>
	/// Opening shows the main group, resets both sub-panels to hidden, refreshes the portrait
	/// background and fades the backdrop to 0.75; closing hides everything and fades the backdrop
	/// to 0.
	/// </summary>
	void Handle_settings (bool isOpen)
	{
		if (isOpen) {
				group.SetActive (true);
				changeHead.SetActive (false);
				changeName .SetActive(false);
				
				SlashTools.SetSprite (headBg.GetComponent<Image> (), getHeadBgImageName());
				StartCoroutine (SlashTools.BackGroundSwitch (backGround, 0.75f));
		
		} else {
				group.SetActive (false);
				changeHead.SetActive (false);
				changeName.SetActive(false);
				StartCoroutine (SlashTools.BackGroundSwitch (backGround, 0f));
		}
	}

	void OnDisable ()
	{
		MenuManager._settings -= Handle_settings;
	}
	public void CloseButton ()
	{
			MenuManager.OnSettings (false);
			AudioManager.OnAudioPlay ("Button01", 1, 1, false, 0.0f);
	}

	/// <summary>
	/// AudioManager is told about the change before the stored music volume is updated.
	/// </summary>
	public void MusicSlider ()
	{
		AudioManager.OnMusicVolumeChange (musicSlider.value);
		AudioManager.musicVolume = musicSlider.value;
	}

	/// <summary>
	/// Plays this object's own AudioSource as a sample at the new volume, so the GameObject must
	/// carry an AudioSource.
	/// </summary>
	public void SfxSlider ()
	{
		AudioManager.audioVolume = sfxSlider.value;
		GetComponent<AudioSource> ().volume = sfxSlider.value;
		GetComponent<AudioSource> ().Play ();
	}

	public void RestartButton ()
	{
			LoadingManager.LoadingLevel("Level");
			// The coin reward is reset after the load request is made.
			Manager.levelInfo.coinsReward = new Vector2 (0, 0);
	}

	public void MenuButton ()
	{
		LoadingManager.LoadingLevel("Home");
	}

	/// <summary>
	/// Opens a fixed external page in the system browser.
	/// </summary>
	public void ReviewButton ()
	{
		Application.OpenURL ("https://itunes.apple.com/cn/app/xiao-xiao-ying-xiong-chuan/id962326014?mt=8");
	}

	/// <summary>
	/// The display text, the default text and the input field all start with the current name.
	/// </summary>
	public void openChangeNamePanel(){
		changeName.SetActive (true);
		inputName.text = PlayerData.user.name;
		defaultInputName.text = PlayerData.user.name;
		inputField.text = PlayerData.user.name;
	}

	/// <summary>
	/// Clears all four highlights first, then lights the one matching the saved head; an
	/// unrecognised head leaves none lit.
	/// </summary>
	public void openChangeHeadPanel(){
		changeHead.SetActive (true);
		archerLight.SetActive (false);
		assassinLight.SetActive (false);
		warriroLight.SetActive (false);
		magicLight.SetActive (false);

		curSelectHead = PlayerData.getPlayerHead ();
		if(curSelectHead == "warrior")
		{
			warriroLight.SetActive (true);
		}
		else if(curSelectHead == "assassin")
		{
			assassinLight.SetActive (true);
		}
		else if(curSelectHead == "magic")
		{
			magicLight.SetActive (true);
		}
		else if(curSelectHead == "archer")
		{
			archerLight.SetActive (true);
		}
	}

	/// <summary>
	/// Redraws the background from the saved head, not from curSelectHead, so cancelling shows the
	/// old portrait again.
	/// </summary>
	public void closeChangeHeadPanel(){
		SlashTools.SetSprite (headBg.GetComponent<Image> (), getHeadBgImageName());
		changeHead.SetActive (false);
	}

	public void closeChangeNamePanel(){
		changeName.SetActive (false);
	}

	/// <summary>
	/// The head is saved before closeChangeHeadPanel runs, so the background it redraws already
	/// shows the new choice.
	/// </summary>
	public void submitNewHead(){
		PlayerData.setPlayerHead (curSelectHead);
		closeChangeHeadPanel ();
		CombatGroup.OnChangeHeadIcon ();
	}

	public void setWarriorHead(){
		archerLight.SetActive (false);
		assassinLight.SetActive (false);
		warriroLight.SetActive (true);
		magicLight.SetActive (false);
		curSelectHead = "warrior";

	}

	public void setArcherHead(){
		archerLight.SetActive (true);
		assassinLight.SetActive (false);
		warriroLight.SetActive (false);
		magicLight.SetActive (false);
		curSelectHead = "archer";
	}
	public void setAssassionHead(){
		archerLight.SetActive (false);
		assassinLight.SetActive (true);
		warriroLight.SetActive (false);
		magicLight.SetActive (false);
		curSelectHead = "assassin";
	}

	public void setMagicHead(){
		archerLight.SetActive (false);
		assassinLight.SetActive (false);
		warriroLight.SetActive (false);
		magicLight.SetActive (true);
		curSelectHead = "magic";
	}

	public void submitNewName(){
		Debug.Log ("inputName.text:" + inputName.text);
		// The name change goes to the server first; the callback is the only place the local name
		// and label are updated.
		HttpData.instance.changeNewName (inputName.text, delegate(WWW www){
			// On a request error the name is not saved and the panel stays open.
			if(www.error == null){
				PlayerData.setPlayerName (inputName.text);
				inputShow.text = PlayerData.user.name;
				closeChangeNamePanel ();
			}
		});

	}
	//根据名字取设置背景图片

	private string getHeadBgImageName(){
		// Maps the saved head to its background sprite; "warrior" and any unknown value both give
		// "Warrior_head", and "magic", for example, gives "Mage_head".
		string head = PlayerData.getPlayerHead ();
		switch (head) {
		case "assassin":
			return "Assassin_head";
		case "magic":
			return "Mage_head";
		case "archer":
			return "Archer_head";
		default:
			return "Warrior_head";

		}
	}
}
