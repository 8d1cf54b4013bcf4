/*
 * Destroys its own GameObject once the parent player has no SP points left. The check runs when
 * the player selector opens and whenever MenuManager refreshes data. Before it destroys itself, it
 * writes 0 to spPoints on every player that Manager.players returns for the same object name, so
 * negative counts end up at 0. The handlers are added in OnEnable and removed in OnDisable.
 */
using UnityEngine;

public class LevelUpWarning : MonoBehaviour {

	private Players myPlayer;
	void Start () {
		myPlayer = GetComponentInParent<Players> ();
	}

	void OnEnable(){
		MenuManager._refreshData += this.Handle_refreshData;
		MenuManager._playerSelector += this.Handle_playerSelector;
	}

	void Handle_playerSelector (bool isOpen)
	{
		if (isOpen) {
			Players player = GetComponentInParent<Players>();
			if (player.player.spPoints <= 0) {
				GameObject[] players = Manager.players (myPlayer.gameObject.name).ToArray ();
				foreach (GameObject temp in players) {
					Players playerTemp = temp.GetComponent<Players> ();
					playerTemp.player.spPoints = 0;
				}
				Destroy (gameObject);
			}
		}
	}

	void Handle_refreshData (Players player)
	{
		// myPlayer is set in Start, which runs after OnEnable, so the null check skips a refresh
		// that arrives before Start.
		if (myPlayer != null && myPlayer.player.spPoints <= 0) {
			GameObject[] players = Manager.players (myPlayer.gameObject.name).ToArray ();
			foreach (GameObject temp in players) {
				Players playerTemp = temp.GetComponent<Players> ();
				playerTemp.player.spPoints = 0;
			}
			Destroy (gameObject);
		}
	}

	void OnDisable(){
		MenuManager._refreshData -= this.Handle_refreshData;
		MenuManager._playerSelector -= this.Handle_playerSelector;
	}
}
