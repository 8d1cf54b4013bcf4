/*
 * Static hub for arena events. OnOpenArena and OnRefreshArena raise their events and do nothing
 * when there are no subscribers. SetRefreshArena stores HasRefreshArena as 1 before raising the
 * refresh event, and ResetRefreshArena stores 0. Any nonzero stored value reads as set.
 */
using UnityEngine;

public class ArenaManager : MonoBehaviour {

	public delegate void OpenArenaHandler(bool isOpen);
	public static event OpenArenaHandler _openArena;

	public static bool CanNotConnect = false;


	public static void OnOpenArena(bool isOpen){
		if (_openArena != null)
		{
			_openArena(isOpen);
		}
	}

	public delegate void RefreshArena();
	public static event RefreshArena _refreshArena;
	
	
	public static void OnRefreshArena(){
		if (_refreshArena != null)
		{
			_refreshArena();
		}
	}

	public static bool HasRefreshArena(){
		if(TactilePlayerData.GetInt("HasRefreshArena") == 0){
			return false;
		}

		return true;
	}

	public static void SetRefreshArena(){
		TactilePlayerData.SetInt("HasRefreshArena",1);
		OnRefreshArena();
	}

	public static void ResetRefreshArena(){
		TactilePlayerData.SetInt("HasRefreshArena",0);
	}
}
