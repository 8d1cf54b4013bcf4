/*
 * Shows the rewards of a finished treasure hunt in the item slots, and on confirmation closes out
 * the hunt, resets the treasure world's work state and hides itself.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class TreasureGet : MonoBehaviour {
	public TreasureWorld treasureWorld;
	public GameObject iconsPanel;
	public GameObject[] items;
	void Awake () {
	
	}
	void OnEnable(){
		// Rewards are read again on every enable, so reopening the panel shows the current hunt.
		List<ItemData> list  = DataRead.getInstance().getOtherDataManager().treasureData.getCurrentAwardsList();
		int indexA = 0;
		foreach (ItemData i in list) {

			// Zero-amount rewards are skipped; the items array must have a slot for every positive
			// reward.
			if(i.num >0){
				Transform tr = items[indexA].transform;
				tr.gameObject.SetActive(true);
				SlashTools.SetSprite (tr.GetComponentInChildren<Image> (), i.getUIImageName ());
				tr.GetComponentInChildren<Text> ().text = i.num.ToString ();
				indexA ++;
			}
		}
		// Slots past this collection's rewards are hidden, not left with an earlier one.
		for (; indexA < items.Length; indexA++) {
			items[indexA].SetActive(false);
		}
	}
	/// <summary>
	/// The data is finished before the world is reset, so initWorkState sees the completed state.
	/// </summary>
	public void getClick(){
		DataRead.getInstance().getOtherDataManager().treasureData.workOver();
		treasureWorld.initWorkState();
		gameObject.SetActive(false);
	}
	void OnDisable(){
	
	}
}
