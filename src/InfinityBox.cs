using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One reward box at the end of an infinity battle: OpenBox gives its reward and shows it.
/// </summary>
public class InfinityBox : MonoBehaviour {

	public GameObject closedBox;
	public GameObject openedBox;
	public Image icon;
	public Text numText;

	public void OpenBox(ItemData item){
		DataRead.getInstance().AddResource(item.itemType, item.itemId, item.num);
		closedBox.SetActive(false);
		openedBox.SetActive(true);
		SlashTools.SetSprite(icon, item.getUIImageName());
		numText.text = "x" + item.num;
		AudioManager.OnAudioPlay("ChestOpen", 1f, 1f, false, 0f);
	}
}
