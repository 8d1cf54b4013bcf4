/*
 * Handles choosing heroes for team slots ("creators"), storing each slot's hero name in
 * TactilePlayerData under the slot object's name. In the Home and Menu scenes, OnEnable spawns
 * four heroes and tints locked ones grey. It gives unlocked ones a drag trigger, then restores
 * saved slot assignments. In the Level scene, Awake clones the saved heroes into their slots
 * instead. AddPlayer and RemovePlayer keep activatePlayers and tips index-aligned with creators,
 * and SaveSelectPlayer writes that state back. On a move-to-position victory, living heroes' slots
 * are tweened to the matching victroyPos entry.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;


public class PlayerCreatorManager : MonoBehaviour {

	public List<GameObject> creators;
	public List<GameObject> activatePlayers;
	public List<GameObject> tips;
	public List<Transform> victroyPos;
	private Players[] players;

    /// <summary>
    /// Filled from the creators' names by the first Awake only, and shared by every instance.
    /// </summary>
    private static List<string> creatorNames = null;
    /// <summary>
    /// True when any slot's saved hero name equals key. It reads creatorNames, so an instance must
    /// have run Awake first.
    /// </summary>
    public static bool isActivate(string key)
    {
        for (int i = 0; i < creatorNames.Count; i++)
        {
            if (TactilePlayerData.HasKey(creatorNames[i]))
            {
                string value = TactilePlayerData.GetString(creatorNames[i]);
                if (value == key)
                {
                    return true;
                }

            }
        }
        return false;
    }


    public void Awake()
    {
        // Seeds the first slot with "Warrior" only on the very first run. Once isInitPlayer is 1,
        // a slot the player later emptied stays empty.
        if (!TactilePlayerData.HasKey(creators[0].name) && TactilePlayerData.GetInt("isInitPlayer") == 0)
		{
            TactilePlayerData.SetString(creators[0].name, "Warrior");
			TactilePlayerData.SetInt("isInitPlayer",1);
		}
		if( Application.loadedLevelName== "Level" ) {
			CreatePlayers();
		}
        if(creatorNames==null)
        {
            creatorNames = new List<string>();
            int creatorCount = creators.Count;
            for (int i = 0; i < creatorCount; i++)
            {
                creatorNames.Add(creators[i].name);
            }
        }
     
    }


	/// <summary>
	/// Spawns a hero by name under this manager at a local position with unit scale, and returns
	/// its Players component.
	/// </summary>
	Players addPlayer( Vector3 position ,string name) {
		GameObject player = ObjectBuffer.InstantiateObject( name, true );
		player.transform.parent = transform;
		player.transform.localPosition = position;
		player.transform.localScale = Vector3.one;
		return player.GetComponent<Players>();
	}

	/// <summary>
	/// Unlocked heroes get full colour and a PlayerCreatorTrigger, which makes them draggable. Its
	/// start position is set to the spawn position so ResetPosition returns them there. Locked
	/// heroes are drawn at half brightness and get no trigger, so they cannot be dragged.
	/// </summary>
	void checkUnlock() {
		foreach( Players p in players ) {
			if( p.player.IsUnlock() ) {
				p.ani.skeleton.R = 1;
				p.ani.skeleton.G = 1;
				p.ani.skeleton.B = 1;
				PlayerCreatorTrigger t = p.gameObject.AddComponent<PlayerCreatorTrigger>();
				t.setStartPos( p.transform.localPosition );
			} else {
				p.ani.skeleton.R = 0.5f;
				p.ani.skeleton.G = 0.5f;
				p.ani.skeleton.B = 0.5f;
			}
		}
	}

	void addPlayers() {
		players = new Players[4];
        players[0] = addPlayer(new Vector3(2.37f, -1.46f, 0), "Warrior");
        players[1] = addPlayer(new Vector3(-2.63f, -1.46f, 0), "Mage");
        players[2] = addPlayer(new Vector3(7.17f, -1.46f, 0), "Archer");
        players[3] = addPlayer(new Vector3(7.17f, 1.34f, 0), "Assassin");
	}

	/// <summary>
	/// OnDisable destroys the triggers, so each re-enable rebuilds heroes and triggers from
	/// scratch.
	/// </summary>
	void OnEnable() {
		if( Application.loadedLevelName == "Home"||Application.loadedLevelName == "Menu" ) {
			addPlayers();
			checkUnlock();
			FindPlayers();
		}
		Manager.Level._victroy += new Manager.Level.VictroyHandler(Handle_victroy);
	}

	 /// <summary>
	 /// victroyPos is read by slot index, so it needs at least as many entries as creators. Only
	 /// slots whose child hero is alive and tagged "Player" move, over 0.5 s.
	 /// </summary>
	 void Handle_victroy(victroyType type){
		if (type == victroyType.moveToPos) {
			for (int i = 0; i < creators.Count; i++) {
				Players p = creators [i].GetComponentInChildren<Players> ();
				if (p && p.player.hp>0 && p.CompareTag("Player")) {
					HOTween.To (creators [i].transform, 0.5f, new TweenParms ().Prop ("position", victroyPos [i].position).Ease (EaseType.EaseInSine));
				}
			}
		}

	}
	
	void OnDisable() {
		Manager.Level._victroy -= new Manager.Level.VictroyHandler(Handle_victroy);
		if( players != null && players.Length > 0 ) {
			foreach(Players p in players) {
				PlayerCreatorTrigger t = p.gameObject.GetComponent<PlayerCreatorTrigger>();
				if( t != null ) Destroy( t );
			}
		}
	}


	/// <summary>
	/// Called when a hero is dropped on a slot. If that hero is the one on an active treasure hunt,
	/// it first asks for confirmation and defers to sureAddPlayer.
	/// </summary>
	public void AddPlayer( GameObject player ,GameObject target,bool isSure = false){
        if(DataRead.getInstance().getOtherDataManager().treasureData.workStatus == TreasureData.TreasureStatus.Working && player.name == DataRead.getInstance().getOtherDataManager().treasureData.playerSelect&&!isSure)
        {
            Dictionary<string, GameObject> dic = new Dictionary<string, GameObject>();
            dic["player"] = player;
            dic["target"] = target;
            // player and target travel to sureAddPlayer through the dictionary passed as the
            // prompt's callback argument.
            PromptView.promptTo("提示", "该英雄正在寻宝中,继续该操作将中断寻宝", "继 续", "取 消", sureAddPlayer, dic);        
            return;
        }

        if (DataRead.getInstance().getOtherDataManager().treasureData.playerSelect == player.name)
        {
            DataRead.getInstance().getOtherDataManager().treasureData.playerSelect = "-1";
        }


		// Slots are matched by name. There are three cases: the slot is empty; the hero already
		// sits in another slot, so the two swap; or a new hero replaces the occupant, which is
		// sent back to its start position.
		int creatorCount = creators.Count;
		for( int i = 0; i < creatorCount; i++ ) {
			if( target.name == creators[i].name ) {
				if( activatePlayers[i]==null ) {
					player.transform.position = target.transform.position;
					activatePlayers[i] = player;
				} else if( activatePlayers.Contains( player ) ) {
					player.transform.position = target.transform.position;
					int index = activatePlayers.IndexOf( player );
					// Swap: the current occupant moves to the dragged hero's previous slot
					// position.
					activatePlayers[i].transform.position = creators[index].transform.position;
					activatePlayers[index] = activatePlayers[i];
					activatePlayers[i] = player;
				} else {
					player.transform.position = target.transform.position;
					activatePlayers[i].GetComponent<PlayerCreatorTrigger>().ResetPosition();
					activatePlayers[i] = player;
				}
			}
			TeamLevelManager.SetTeamLevel(players);
		}
		// When a hero moves to an empty slot, it is briefly listed twice. For example, a hero
		// moves from slot 0 to empty slot 2: activatePlayers[2] is set, then this clears index 0
		// and the loop below shows tips[0].
		CheckSamePlayer( player , target );
		// A slot's tip is visible exactly when the slot has no hero.
		for( int i = 0; i < activatePlayers.Count; i++ ) {
			if( activatePlayers[i] != null ) {
				tips[i].SetActive( false );
			} else {
				tips[i].SetActive( true );
			}
		}
	}

    /// <summary>
    /// Prompt callback. Clearing playerSelect before calling AddPlayer again is what lets that call
    /// pass the treasure guard. Without server time, or on cancel, the hero snaps back to where the
    /// drag started.
    /// </summary>
    private void sureAddPlayer(bool isSure, object obj)
    {
        Dictionary<string, GameObject> dic = obj as Dictionary<string, GameObject>;
        GameObject player = dic["player"];
        GameObject target = dic["target"];
        if (isSure)
        {
            if (DataRead.getInstance().getOtherDataManager().timeData.isGetSeverTime)
            {
                DataRead.getInstance().getOtherDataManager().treasureData.breakOffWork();
                DataRead.getInstance().getOtherDataManager().treasureData.playerSelect = "-1";
                AddPlayer(player, target);
            }
            else {
                PromptView.promptTo("提示", "中断寻宝需要网络连接", "确 定", null, null, null);
                player.GetComponent<PlayerCreatorTrigger>().toOldPos();
            
            }


        }
        else {
            player.GetComponent<PlayerCreatorTrigger>().toOldPos();
        }
        
    }

	/// <summary>
	/// The target is found by reference here, unlike AddPlayer's name match. If target is not in
	/// creators, index is -1 and every entry holding player is cleared.
	/// </summary>
	public void CheckSamePlayer( GameObject player, GameObject target ) {
		int index = creators.IndexOf( target );
		int creatorCount = creators.Count;
		for( int i = 0; i < creatorCount; i++ ) {
			if( i != index && activatePlayers[i] == player ) {
				activatePlayers[i] = null;
			}
		}
	}

	/// <summary>
	/// Frees the hero's slot, shows that slot's tip and recomputes the team level.
	/// </summary>
	public void RemovePlayer( GameObject player ) {
		if( activatePlayers.Contains( player ) ) {
			int index = activatePlayers.IndexOf( player );
			activatePlayers[index] = null;
			tips[index].SetActive( true );
		}
		TeamLevelManager.SetTeamLevel(players);
	}

	public bool isPlayerStandby( GameObject player ) {
		return activatePlayers.Contains( player );
	}

	/// <summary>
	/// Rebuilds the selection from saved data: each saved slot gets an instance of its hero at the
	/// slot's world position, and its tip is hidden.
	/// </summary>
	void FindPlayers() {
		for( int i = 0; i < creators.Count; i++ ) {
			if(TactilePlayerData.HasKey( creators[i].name) ) {
				string name = TactilePlayerData.GetString( creators[i].name );
                GameObject player = ObjectBuffer.InstantiateObject(name, true);
				player.transform.position = creators[i].transform.position;
				activatePlayers[i] = player;
                tips[i].SetActive(false);
			} 
		}
		TeamLevelManager.SetTeamLevel(players);
	}


    /// <summary>
    /// Leaving requires at least one selected hero; otherwise only a tip is shown and the screen
    /// stays open.
    /// </summary>
    public void BackButton()
    {
        Debug.Log("BackButton");
        if (HasSelectPlayer())
        {
            UIController.Instance.closePlayerSelectCamera();
            AudioManager.OnSwitchMenuMusic("Menu");
            SaveSelectPlayer();
            AudioManager.OnAudioPlay("Button01");
        }
        else {
            SmallTipsManager.OnShowSmallTip(SmallTipType.NotSelectPlayer);
        }



    }
    /// <summary>
    /// Saves each slot as the hero object's name, and deletes the key for empty slots. This assumes
    /// activatePlayers is at least as long as creators.
    /// </summary>
    public void SaveSelectPlayer()
    {
        for (int i = 0; i < creators.Count; i++)
        {
            if (activatePlayers[i] != null)
            {
                TactilePlayerData.SetString(creators[i].name, activatePlayers[i].name);
            }
            else
            {
                TactilePlayerData.DeleteKey(creators[i].name);
            }
        }
    }


	/// <summary>
	/// Level scene: clones each saved hero into its slot. The position is set before SetParent,
	/// which by default keeps the world position.
	/// </summary>
	void CreatePlayers() {
		for( int i = 0; i < creators.Count; i++ ) {
			if( TactilePlayerData.HasKey( creators[i].name ) ) {
				string name = TactilePlayerData.GetString( creators[i].name );
				// In Infinity levels, SPHP[0] is the stored hp and SPHP[1] the sp. Heroes at 0 or
				// below, including the -1 that PlayerManager writes for dead ones, are not
				// spawned.
				if( Manager.levelInfo.levelType == LevelInfos.LevelType.Infinity ) {
					int[] SPHP = PlayerData.getInfinityPlayerSPHP( name );
					if( SPHP[0] <= 0 ) {
						continue;
					} else {
						GameObject player = ObjectBuffer.CloneObject( name );		
						player.transform.localPosition = creators[i].transform.position;
						player.transform.localRotation = Quaternion.identity;
						Players playerController = player.GetComponent<Players>();
						playerController.removeLocked();	
						player.transform.SetParent( creators[i].transform );

						playerController.infinityHp = SPHP[0];
						playerController.infinitySp = SPHP[1];
						
					}
				} else {
                    GameObject player = ObjectBuffer.CloneObject(name);
                    player.transform.localPosition = creators[i].transform.position;
                    player.transform.localRotation = Quaternion.identity;
                     Players playerController = player.GetComponent<Players>();
                     playerController.removeLocked();
                     player.transform.SetParent(creators[i].transform);


				}
			}
		}
	}

    private bool HasSelectPlayer()
    {
        for (int i = 0; i < activatePlayers.Count; i++)
        {
            if (activatePlayers[i] != null)
            {
                return true;
            }
        }
        return false;
    
    }

    /// <summary>
    /// Counts filled slots. OnMouseUp uses this to keep at least one hero selected.
    /// </summary>
    public int GetStandByPlayerCount() {
		int count = 0;
		for( int i = 0; i < activatePlayers.Count; i++ ) {
			if( activatePlayers[i] != null ) {
				count++;
			}
		}
		return count;
	}
}
