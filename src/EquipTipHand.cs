/*
 * Runs the first-time equip tutorial pointer on a menu screen. Start picks one case. If the equip
 * step is unfinished, it shows the hand, locks the scroll view and schedules TipHand, which hides
 * other PlayerInfoCamera targets and bobs this object at the start slot. Otherwise, at low target
 * levels, it only hides menu targets that are not yet introduced. While enabled, it listens for
 * equip taps and deactivates itself on a press, and closeTip undoes the hand and the scroll lock.
 */
using UnityEngine;
using Holoville.HOTween;
using UnityEngine.UI;

public class EquipTipHand : MonoBehaviour
{
	public GameObject startSlot;
	public GameObject weaponSlot;
	public GameObject hand;
	public GameObject scrollBar;
	public GameObject selectInfo;
	
	void Start()
	{

		// Zero means the equip step was never completed; the level branches below run only when
		// this check fails.
		if(HelpManager.HasFinishedEquip==0&&!SlashTools.cancelTutorial)
		{
			Invoke("TipHand",0.01f);
			hand.SetActive(true);
			scrollBar.GetComponent<ScrollRect>().enabled=false;
		}
		else if(Manager.TargetLevel<=2 && !SlashTools.cancelTutorial)
		{
			// Levels 1 and 2 hide four targets, level 3 hides three and level 4 hides only
			// strengthen, because the first matching bound in the chain wins.
			TipTargetManager info=TipTargetManager.getTipTargetManager("PlayerInfoCamera");
			if(info!=null)
			{
				info.SetTargetActive("skillButton",false);
				info.SetTargetActive("levelUpTips",false);
				info.SetTargetActive("propertyButton",false);
				info.SetTargetActive("strengthen",false);
			}
		}
		else if(Manager.TargetLevel<=3 && !SlashTools.cancelTutorial)
		{
			TipTargetManager info=TipTargetManager.getTipTargetManager("PlayerInfoCamera");
			if(info!=null)
			{
				info.SetTargetActive("propertyButton",false);
				info.SetTargetActive("levelUpTips",false);
				info.SetTargetActive("strengthen",false);
			}
		}
		else if(Manager.TargetLevel<=4 && !SlashTools.cancelTutorial)
		{
			TipTargetManager info=TipTargetManager.getTipTargetManager("PlayerInfoCamera");
			if(info!=null)
			{
				info.SetTargetActive("strengthen",false);
			}
		}
	}
	
	void OnEnable()
	{
		MenuManager._tapEquip += Handle_tapEquip;
	}
	
	void Handle_tapEquip (bool isDown)
	{
		if(isDown&&!SlashTools.cancelTutorial)
			this.gameObject.SetActive(false);
	}
	
	void OnDisable()
	{
		MenuManager._tapEquip -= Handle_tapEquip;
	}
	
	void TipHand()
	{
		if(!SlashTools.cancelTutorial)
		{
			TipTargetManager info=TipTargetManager.getTipTargetManager("PlayerInfoCamera");
			info.SetTargetActive("skillButton",false);
			info.SetTargetActive("propertyButton",false);
			info.SetTargetActive("levelUpTips",false);
			info.SetTargetActive("strengthen",false);
			info.SetTargetActive("backButton",false);
			transform.position=startSlot.transform.position;
			// This bobs between the slot and one unit below it, endlessly, until the tween is
			// killed.
			HOTween.To(transform, 1.0f,new TweenParms().Prop("position",startSlot.transform.position - new Vector3(0, 1.0f,0) ).Loops(-1,LoopType.Yoyo));
		}
	}
	
	public void closeTip()
	{
		hand.SetActive(false);
		scrollBar.GetComponent<ScrollRect>().enabled=true;
	}
}
