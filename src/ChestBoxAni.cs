using UnityEngine;
using System.Collections;

/// <summary>
/// Chest opening animation of the single or the ten-times draw. beginOpen shows the gold or diamond
/// chest, opens it after openTime seconds, then asks the ChestManager above it for the result
/// (showOnceResult for its onceBoxAni, showTenResult for its tenBoxAni).
/// </summary>
public class ChestBoxAni : MonoBehaviour {

	public bool isGold;
	public GameObject goldBox;
	public GameObject diamondBox;
	public float openTime = 1f;

	public void beginOpen(){
		gameObject.SetActive(true);
		goldBox.SetActive(isGold);
		diamondBox.SetActive(!isGold);
		StartCoroutine(Open());
	}

	IEnumerator Open(){
		yield return new WaitForSeconds(openTime);
		AudioManager.OnAudioPlay("ChestOpen", 1f, 1f, false, 0f);
		goldBox.SetActive(false);
		diamondBox.SetActive(false);
		ChestManager manager = GetComponentInParent<ChestManager>();
		if (manager.tenBoxAni == this) {
			manager.showTenResult(isGold);
		} else {
			manager.showOnceResult(isGold);
		}
	}
}
