/*
 * Colours and shows equipment slots for the current character. A player-switch event stores the
 * character and pops collapsed slots back open with a spin-and-grow tween. A scroll-start event
 * collapses every slot and stops its tweens. An inventory-select event marks each slot white or
 * red by whether the selected item fits it. Handle_playerSwitch must run before GetStar or
 * Handle_select, since both read myPlayer.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Holoville.HOTween;

public class EquipGroupSwitch : MonoBehaviour
{
		public List<Image> slots;
		private Players myPlayer;
		public Image[] equipSlots;
	
		void Awake ()
		{

		}
	
		void OnEnable ()
		{
				// Each handler added here is removed in OnDisable, so enabling the object again
				// does not register it twice.
				ScrollViewManager._scrollStart += Handle_scrollStart;
				MenuManager._playerSwitch += Handle_playerSwitch;
				InvertroyManager._select += Handle_select;
		}
	
		public int GetStar ()
		{
				return TactilePlayerData.GetInt (myPlayer.character.ToString () + this.gameObject.name + "Star");
		}
	
		void Handle_select ()
		{
			
				var item = DataRead.getInstance ().getEquipDataManager ().getEquipDataByModel (InvertroyManager.selectSlot.sprite.name).getEquipCube ();

				if (item) {
						var equip = item.GetComponent<Equips> ();
				
						foreach (var slot in this.equipSlots) {
								// Slot object names must be integer indexes; Convert.ToInt32
								// throws on any other name.
								var index = System.Convert.ToInt32 (slot.name);
								var equiptype = BackpackManager.getPlayerWearEquipTypeByIndex (index);
								if (index == BackpackManager.getStrengthenEquipIndex ()) {
										if (equip.colorType == EquipColorType.White || equip.equipType == EquipType.Strengthen)
												slot.gameObject.transform.localScale = Vector3.zero;
										else if (myPlayer.player.IsUnlock ())
												slot.gameObject.transform.localScale = Vector3.one;
										else
												slot.gameObject.transform.localScale = Vector3.zero;
								} else {
										slot.color = Color.white;
										if (!InvertroyManager.canEquip (equip))
												slot.color = Color.red;
										
										if (equiptype != equip.equipType) {
												// The slot turns red unless this is the one allowed
												// exception: an Assassin putting a Ring into a
												// Shield slot.
												if (myPlayer.character != Characters.Assassin || equiptype != EquipType.Shield || equip.equipType != EquipType.Ring) {
														slot.color = Color.red;
												}
										}
								}
						}
				}
		}

		void Handle_playerSwitch (Players player, CharacterLocalization localization)
		{
				this.myPlayer = player;
				if (player.player.IsUnlock ()) {
						for (int i = 0; i < this.slots.Count; i++) {
								// Only slots still collapsed by Handle_scrollStart are animated;
								// each starts turned 180 degrees, then over 0.15 s rotates back to
								// zero and grows to full size.
								if (this.slots [i].transform.localScale.x == 0) {
										this.slots [i].transform.eulerAngles = new Vector3 (0, 0, 180);
										HOTween.To (this.slots [i].transform, 0.15f, new TweenParms ().Prop ("eulerAngles", Vector3.zero)
                           .Prop ("localScale", Vector3.one).Ease (EaseType.Linear));
								}
						}
				}
		}
	
		void Handle_scrollFinished (ScrollInfos infos)
		{

		}
	
		void Handle_scrollStart ()
		{

				foreach (var item in this.slots) {
						item.transform.localScale = Vector3.zero;
						HOTween.Kill (item.transform);
				}                

		}
	
		void OnDisable ()
		{
				ScrollViewManager._scrollStart -= Handle_scrollStart;
				MenuManager._playerSwitch -= Handle_playerSwitch;
				InvertroyManager._select -= Handle_select;
		}

}
