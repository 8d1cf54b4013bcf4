/*
 * Shows a panel saying the player lacks a resource, listening to SmallTipsManager._showNotEnough
 * only while enabled. The handler stores the type and picks the coin or diamond group. OkButton
 * opens the store based on that type, and both buttons close the panel through the same event.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotEnoughGroup : MonoBehaviour {

	public GameObject group;
	public Image backGround;
	public GameObject goldGroup;
	public GameObject diamondGroup;


	private ResourceType resourceType;

	void OnEnable () {
		SmallTipsManager._showNotEnough += Handle_showNotEnough;
	}

	void Handle_showNotEnough (ResourceType _type, bool isOpen)
	{
		// Also stored on close calls, so OkButton's close with Diamonds overwrites it.
		resourceType = _type;
		if(isOpen)
		{
			group.SetActive(true);

			// For types other than Coins or Diamonds both groups keep their previous state.
			if(resourceType == ResourceType.Coins){

				goldGroup.SetActive(true);
				diamondGroup.SetActive(false);
			}else if(resourceType == ResourceType.Diamonds){

				goldGroup.SetActive(false);
				diamondGroup.SetActive(true);
			}
		}
		else
		{
			group.SetActive(false);
		}
	}

	void OnDisable () {
		SmallTipsManager._showNotEnough -= Handle_showNotEnough;
	}


	public void OkButton(){

		// Diamonds passes true as the second OnStore argument; Coins and every other type pass
		// false.
		if (resourceType == ResourceType.Diamonds)
						{
								MenuManager.OnStore (true, true);
						}
		else
		{
						MenuManager.OnStore (true,false);
				}
		SmallTipsManager.OnShowNotEnoughGroup (ResourceType.Diamonds, false);
		AudioManager.OnAudioPlay ("Button01");
	}

	public void CloseButton(){
		SmallTipsManager.OnShowNotEnoughGroup (ResourceType.None, false);
		AudioManager.OnAudioPlay ("Button01");
	}

}
