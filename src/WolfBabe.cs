/*
 * Wolf pet driven by Spine events. On its pet turn it plays Attack, whose MoveToTarget and
 * MoveBack events move it over 0.3 s and whose Attack event hurts attackTarget. When the Attack
 * clip completes, Manager.Level.OnPlayerTrun is called.
 */
using UnityEngine;
using Holoville.HOTween;
using Spine;
using AnimationState = Spine.AnimationState;
using Event = Spine.Event;
public class WolfBabe : Pets
{
	public HitEffectType effectType;

	#region implemented abstract members of Pets
	public override void HandleEvent(AnimationState state, int trackIndex, Event e)
	{
		if (e.ToString()=="MoveToTarget"){
			MoveToTarget(0.3f);
		}
		if (e.ToString()=="MoveBack"){
			MoveBack(0.3f);
		}
		if (e.ToString()=="Attack"){
            HitProptery hit = new HitProptery(HitType.attack);
            hit.danmage = GetDanamage();
            hit.effectType = effectType;
			// A crit doubles the damage, for example 40 to 80.
			hit.isCrit = IsCrit();
			if(hit.isCrit){
				hit.danmage = hit.danmage*2;
			}
            attackTarget.GetComponent<Enemys>().Hurt(hit);
		}
		if (e.ToString()=="HouJiao"){
			AudioManager.OnAudioPlay("WolfAttackReady",0.9f,1.2f,false,0);
		}
	}
	
	public override void ToBattle ()
	{
		PlayAnimation("Skill03");
		AudioManager.OnAudioPlay("WolfSkill03",1f,1.35f,false,0);
	}
	public override void HandleComplete(AnimationState state, int trackIndex, int loopCount)
	{
		if(state.ToString()=="Attack"){
            Manager.Level.OnPlayerTrun();
		}
	}
	public override void Handle_petTurn ()
	{
		PlayAnimation("Attack");
	}
	#endregion
}
