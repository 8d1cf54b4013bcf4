using UnityEngine;

/// <summary>
/// The state objects of one gift button, switched by GiftManager.setGiftButtonGroup; specialButton
/// is optional.
/// </summary>
[System.Serializable]
public class GiftButtonGroup {

	public GameObject cantReceive;
	public GameObject canReceive;
	public GameObject hasReceive;
	public GameObject specialButton;
}
