/*
 * On target level 4, it shows a hand that keeps sliding from the warrior to another player, and
 * hides the whole object when the extra-skill-finished event fires while subscribed.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class ExtraSkillTip : MonoBehaviour
{
	public GameObject group;
	public GameObject hand;
	public GameObject startPlayer;
	public GameObject targetPlayer;
	
	void Start()
	{
		if(Manager.TargetLevel==4&&!SlashTools.cancelTutorial)
			StartCoroutine(SkillTip());
	}
	
	IEnumerator SkillTip()
	{
		yield return new WaitForEndOfFrame();
		GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
		foreach(GameObject player in players)
		{
			Players s_player = player.GetComponent<Players>();
			// Any non-warrior overwrites targetPlayer, so with several of them the last one
			// returned is used.
			if(s_player.character==Characters.Warrior)
			{
				startPlayer=s_player.gameObject;
			}
			else
			{
				targetPlayer=s_player.gameObject;
			}
		}
		if(startPlayer!=null&&targetPlayer!=null)
		{
			group.SetActive(true);
			hand.SetActive(true);
			hand.transform.position=startPlayer.transform.position;
			// Each two-second pass restarts at the warrior, and the target position is read only
			// once, so players that move later leave the path unchanged.
			HOTween.To(hand.transform,2.0f,new TweenParms().Prop("position",targetPlayer.transform.position ).Loops(-1,LoopType.Restart));
		}
	}
	
	void OnEnable()
	{
		Manager.Level._extraSkillFinished+=Handle_extraSkillFinished;
	}

	void Handle_extraSkillFinished ()
	{
		if(!SlashTools.cancelTutorial)
			this.gameObject.SetActive(false);
	}
	
	void OnDisable()
	{
		Manager.Level._extraSkillFinished-=Handle_extraSkillFinished;
	}
}
