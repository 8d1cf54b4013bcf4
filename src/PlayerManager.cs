/*
 * Runs the player side of each turn. On a player turn, "Player"-tagged heroes not yet in
 * playerActivates are activated and added to both lists, unless frozen. A frozen hero only has its
 * flag cleared, so it acts next turn. If both lists end up empty, the enemy turn starts
 * immediately. In auto fight, the first hero in autoActivates is told to act. In Infinity levels,
 * each hero's hp and sp are saved when the next-floor button appears or the game ends, with -1
 * stored for dead heroes.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerManager : MonoBehaviour {

	public bool isAutoFight = false;
	public List<GameObject> playerActivates;
	public List<GameObject> autoActivates;

	/// <summary>
	/// OnEnable runs before Start, so the handler is already subscribed and handles this first
	/// turn.
	/// </summary>
	void Start () {
		Manager.Level.OnPlayerTrun ();
	}

	void OnEnable () {
		Manager.Level._playerTrun += new Manager.Level.PlayerTrunHandler (Handle_playerTrun);
		Manager.Level._autoFight += new Manager.Level.AutoFightHandler (Handle_autoFight);
		Manager.Level._showNextFloorButton += new Manager.Level.ShowNextFloorButtonHandler (Handle_saveInfinityCharacterStatus);
		Manager.Level._gameOver+=new Manager.Level.GameOverHandler(Handle_saveInfinityCharacterStatus);
	}

	void Handle_saveInfinityCharacterStatus () {
		if(Manager.levelInfo.levelType == LevelInfos.LevelType.Infinity) {
			
			print ("Handle_saveInfinityCharacterStatus");
			GameObject[] playerArray = GameObject.FindGameObjectsWithTag ("Player");
			foreach (GameObject player in playerArray) {
				Players playerController = player.GetComponent<Players> ();
				PlayerData.setInfinityPlayerSPHP (player.name, ( int ) playerController.player.hp, ( int ) playerController.player.sp);
			}
			GameObject[] playerDeadArray = GameObject.FindGameObjectsWithTag ("Dead");
			foreach (GameObject player in playerDeadArray) {
				// The -1 hp makes CreatePlayers skip these heroes on the next floor.
				PlayerData.setInfinityPlayerSPHP (player.name, -1,-1);
			}
		}
	}
	
	void Handle_autoFight (bool isAuto) {
		isAutoFight = isAuto;
		if (isAuto && autoActivates.Count > 0) {
			autoActivates [0].GetComponent<Players> ().Action ();
		}
	}
	
	void Handle_playerTrun () {
		GameObject[] players = GameObject.FindGameObjectsWithTag ("Player");
		//activate player
		foreach (GameObject player in players) {
			if (!playerActivates.Contains (player)) {
				Players pc = player.GetComponent<Players> ();
				if (!pc.isFrozen) {
					playerActivates.Add (player);
					autoActivates.Add (player);
					player.GetComponent<Players> ().SetActivate (true);
					pc.UnFrozen ();
				}
				pc.isFrozen = false;
			}
		}
		// The enemy turn starts at once if either list is empty.
		if (playerActivates.Count == 0 || autoActivates.Count == 0)
			Manager.Level.OnEnemyTrun ();
		if (isAutoFight) 
			Manager.Level.OnAutoFight (true);
	}
	
	void OnDisable () {
		Manager.Level._playerTrun -= new Manager.Level.PlayerTrunHandler (Handle_playerTrun);
		Manager.Level._autoFight -= new Manager.Level.AutoFightHandler (Handle_autoFight);
		Manager.Level._showNextFloorButton -= new Manager.Level.ShowNextFloorButtonHandler (Handle_saveInfinityCharacterStatus);
		Manager.Level._gameOver-=new Manager.Level.GameOverHandler(Handle_saveInfinityCharacterStatus);
	}
}
