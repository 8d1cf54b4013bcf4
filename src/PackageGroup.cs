/*
 * Hides the newbie package and this object's Image once the player owns it, checked at Awake and
 * again on MenuManager's purchase event while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class PackageGroup : MonoBehaviour {

	private Image thisImage;
	public GameObject newbiePackage;

	void Awake(){
		thisImage = GetComponent<Image> ();
		if (PlayerData.HasNewBiePackage ())
		{
			newbiePackage.SetActive(false);
			thisImage.enabled = false;
		}
	}

	void OnEnable(){
		MenuManager._purchaseNewBiePackage += Handle_purchaseNewBiePackage;
	}
	
	void Handle_purchaseNewBiePackage ()
	{
		newbiePackage.SetActive (false);
		thisImage.enabled = false;
	}
	
	void OnDisable(){
		MenuManager._purchaseNewBiePackage -= Handle_purchaseNewBiePackage;
	}
}
