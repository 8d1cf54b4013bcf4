/*
 * Restores a slot's look from TactilePlayerData using the GameObject's name as the key. The stored
 * string is the icon sprite, and the integer under name+"Star" is the star sprite name. Awake
 * borrows the star and icon images from the InventroySlot on the same object, so that component
 * must be present. While the slot is enabled it redraws on _refreshSlots and resets its tint on
 * _resetUpgrade.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class InvertroySlotRefresh : MonoBehaviour {

	Image star;
	Image slot;

	// Use this for initialization
	void Awake () {
		InventroySlot itf = GetComponent<InventroySlot>();
		star = itf.star;
		slot = itf.icon;
	}

	void Start () {
		// The icon is only replaced when a saved key exists, while the star sprite is set from the
		// saved integer every time.
		if(TactilePlayerData.HasKey(gameObject.name))
		{
			SlashTools.SetSprite(GetComponent<Image>(), TactilePlayerData.GetString(gameObject.name));
		}
		SlashTools.SetSprite(star, TactilePlayerData.GetInt(gameObject.name+"Star").ToString());

	}

	void OnEnable () {
		if(TactilePlayerData.HasKey(gameObject.name))
		{
			SlashTools.SetSprite(GetComponent<Image>(), TactilePlayerData.GetString(gameObject.name));
		}
		// Tints are reset on every enable, so a slot grayed before being hidden is shown white
		// again.
		slot.color = Color.white;
		star.color = Color.white;
		SlashTools.SetSprite(star, TactilePlayerData.GetInt(gameObject.name+"Star").ToString());
		
		InvertroyManager._refreshSlots += Handle_refreshSlots;
		InvertroyManager._showResetButton += Handle_showResetButton;
		InvertroyManager._resetUpgrade += Handle_resetUpgrade;
		
		
	}

	void Handle_resetUpgrade ()
	{
		slot.color = Color.white;
		star.color = Color.white;
	}

	void Handle_showResetButton ()
	{
	
	}
	/// <summary>
	/// Waits until the end of the frame before applying the gray tint.
	/// </summary>
	IEnumerator SetSlotColor(){
		yield return new WaitForEndOfFrame();
		slot.color = Color.gray;
		star.color = Color.gray;
	}

	void Handle_refreshSlots ()
	{
		
		
		if(TactilePlayerData.HasKey(gameObject.name))
		{
			SlashTools.SetSprite(GetComponent<Image>(), TactilePlayerData.GetString(gameObject.name));
		}
		SlashTools.SetSprite(star, TactilePlayerData.GetInt(gameObject.name+"Star").ToString());
		slot.color = Color.white;
		star.color = Color.white;
	}
	
	void OnDisable () {
		
		InvertroyManager._refreshSlots -= Handle_refreshSlots;
		InvertroyManager._showResetButton -= Handle_showResetButton;
		InvertroyManager._resetUpgrade -= Handle_resetUpgrade;
		
	}

}
