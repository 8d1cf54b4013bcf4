/*
 * Holds tutorial progress and shared tutorial helpers. Progress flags are read and written through
 * TactilePlayerData keys. Events let screens signal tip actions to any subscribers, and extension
 * methods start or stop looping HOTween motions for pointer hands.
 */
using UnityEngine;
using UnityEngine.UI;
using Holoville.HOTween;

public static class HelpManager
{
	public static bool isCharacterInfoTip=false;
	
	public static bool HasFinishedAutoAttackTip()
	{
		// Any stored value other than zero counts as finished.
		return TactilePlayerData.GetInt("HasFinishedAutoAttackTip")==0?false:true;
	}
	
	public static void FinishAutoAttackTip()
	{
		TactilePlayerData.SetInt("HasFinishedAutoAttackTip",1);
	}
	
	public static bool HasFinishedSkillStoneTip()
	{
		return TactilePlayerData.GetInt("HasFinishedSkillStoneTip")==0?false:true;
	}
	
	public static void FinishedSkillStoneTip()
	{
		TactilePlayerData.SetInt("HasFinishedSkillStoneTip",1);
	}
	
	/// <summary>
	/// This is stored as an int, so callers compare it against 0, as EquipTipHand does.
	/// </summary>
	public static int HasFinishedEquip{
		set{
			TactilePlayerData.SetInt("HasFinishedEquip",value);
		}
		get{
			return TactilePlayerData.GetInt("HasFinishedEquip");
		}
	}
	
	public static int HasFinishedLevelUp{
		set{
			TactilePlayerData.SetInt("HasFinishedLevelUp",value);
		}
		get{
			return TactilePlayerData.GetInt("HasFinishedLevelUp");
		}
	}

    public static int hasFinishedUpEquip{
        set{
            TactilePlayerData.SetInt("hasFinishedUpEquip",value);
        }
        get{
            // Unlike the other getters, this one passes an explicit default of 0 for an absent
            // key.
            return TactilePlayerData.GetInt("hasFinishedUpEquip",0);
        }
    }
	
	public static int HasUnlockPlayer{
		set{
			TactilePlayerData.SetInt("HasUnlockPlayer",value);
		}
		get{
			return TactilePlayerData.GetInt("HasUnlockPlayer");
		}
	}
	
	public static int HasPlayerToBattle{
		set{
			TactilePlayerData.SetInt("HasPlayerToBattle",value);
		}
		get{
			return TactilePlayerData.GetInt("HasPlayerToBattle");
		}
	}
	
	public delegate void DisableTip(MouseType type);
	public static event DisableTip _disableTip;
	
	/// <summary>
	/// The raisers check for null because an event with no subscribers is null, and invoking it
	/// would throw.
	/// </summary>
	public static void OnDisableTip(MouseType type)
	{
		if(_disableTip!=null)
			_disableTip(type);
	}
	
	public delegate void PlayerSkillButtonClick();
	public static event PlayerSkillButtonClick _playerSkillButtonClick;
	
	public static void OnPlayerSkillButtonClick()
	{
		if(_playerSkillButtonClick!=null)
			_playerSkillButtonClick();
	}
	
	public delegate void PlayerSkillUpgradeClick();
	public static event PlayerSkillUpgradeClick _playerSkillUpgradeClick;
	
	public static void OnPlayerSkillUpgradeClick()
	{
		if(_playerSkillUpgradeClick!=null)
			_playerSkillUpgradeClick();
	}
	
	public delegate void FinishedEquipTip();
	public static event FinishedEquipTip _finishedEquipTip;
	
	public static void OnFinishedEquipTip()
	{
		if(_finishedEquipTip!=null)
			_finishedEquipTip();
	}
	
	/// <summary>
	/// Turns off any Button, Collider2D, Toggle, ScrollRect and 3D Collider found on each non-null
	/// object; nothing here turns them back on.
	/// </summary>
	public static void DisableButtons(GameObject[] buttons)
	{
		foreach(GameObject btn in buttons)
		{
            if (btn != null) {
    			Button b = btn.GetComponent<Button>();
    			if (b) {
    				b.enabled=false;
    			}
    			
    			Collider2D box = btn.GetComponent<Collider2D>();
    			if (box) {
    				box.enabled=false;
    			}
    			
    			Toggle t = btn.GetComponent<Toggle>();
    			if (t) {
    				t.enabled=false;
    			}
    			
    			ScrollRect s = btn.GetComponent<ScrollRect>();
    			if (s) {
    				s.enabled=false;
    			}
    			
    			Collider c = btn.GetComponent<Collider>();
    			if (c) {
    				c.enabled=false;
    			}
            }
		}
	}
	
	public static void TipMoveLoop(this Transform target, float distance)
	{
		// Skipping when a tween is already running stops repeated calls from stacking. The end
		// point is the current position plus distance on y, so with distance 1 at y=2 it bobs
		// between 2 and 3.
		if(!HOTween.IsTweening(target))
			HOTween.To(target.transform, 1f,new TweenParms().Prop("position",target.transform.position + new Vector3(0, distance,0) ).Loops(-1,LoopType.Yoyo));
	}
	
	public static void TipMoveKill(this Transform target)
	{
		// Kills all tweens on the transform and leaves it wherever it stopped.
		HOTween.Kill(target.transform);
	}
	
	public static void TipMoveLoop_Left(this Transform target, float distance)
	{
		// Works like TipMoveLoop but offsets x, so a negative distance moves the target left.
		if(!HOTween.IsTweening(target))
			HOTween.To(target.transform, 1f,new TweenParms().Prop("position",target.transform.position + new Vector3(distance, 0,0)).Loops(-1,LoopType.Yoyo));
	}
}
