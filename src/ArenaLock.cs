/*
 * Hides itself on enable once targetLevel is cleared or tutorials are cancelled.
 */
using UnityEngine;

public class ArenaLock : MonoBehaviour {

	public int targetLevel;

	void OnEnable(){
		if(PlayerData.HasClearLevel(targetLevel) || SlashTools.cancelTutorial){
			gameObject.SetActive(false);
		}
	}
}
