/*
 * Drives the assassin character almost entirely from Spine animation events. Attack and Skill
 * start clips and queue Idle, and HandleEvent moves the body, deals damage and plays sounds as
 * events fire. HandleEnd ends the turn when the Attack, Skill01, Skill02 or Skill03 clip finishes.
 * attackTargets is filled by Skill for skills. potionTimes is set to 3 by the Skill01 event and
 * decremented each player turn; while it is not negative, each Attack or Skill02Attack event adds
 * a delayed potion hit.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Spine;
using AnimationState = Spine.AnimationState;
using Event = Spine.Event;

public class Assassin : Players {
	public ParticleSystem potionEffect;
	public int potionTimes;
	public override void OnStart ()
	{
		base.OnStart ();
	}

    #region implemented abstract members of Players
    public override void HandleEvent(AnimationState state, int trackIndex, Event e)
    {
        if (e.ToString() == "MoveToTarget")
        {
			// Dashes over 0.35 s to the bottom-left corner (bounds.min) of the first target's
			// collider and plays the attack sound when the tween step completes.
			HOTween.To(transform,0.35f,new TweenParms().Prop("position",attackTargets[0].GetComponent<Collider2D>().bounds.min).Ease(EaseType.EaseOutSine).OnStepComplete(ZombieAttackSound));
        }
        if (e.ToString() == "MoveBack")
        {
			HOTween.To(transform,0.30f,new TweenParms().Prop("position",startPos).Ease(EaseType.EaseOutSine));
        }
        if (e.ToString() == "Attack")
        {
			AttackTargetEnemy();
            // Zero still counts. After Skill01 sets 3, attacks trigger the potion while the
            // per-turn decrement walks the value through 3, 2, 1 and 0, and they stop at -1.
            if (potionTimes >= 0)
			{
				StartCoroutine(PotionAttack());
			}
			AudioManager.OnAudioPlay("Slash",1f,1f,false,0);
			SetSp (false, 0);
        }
		if(e.ToString()=="IsGround"){
			AudioManager.OnAudioPlay("BodyDrop",1f,1f,false,0);
		}
		if(e.ToString()=="SkillGlow"){
			ClearSp();
        	// For Skill03 the skeleton is made visible, flipped, and placed right of the first
        	// target. x is the target collider's max.x plus half the assassin's own collider
        	// width, and y and z come from the target's min.
        	if(state.ToString()=="Skill03") {
				ani.skeleton.A = 1f;
				ani.skeleton.FlipX = true;
				transform.position = new Vector3(attackTargets[0].GetComponent<Collider2D>().bounds.max.x,attackTargets[0].GetComponent<Collider2D>().bounds.min.y,attackTargets[0].GetComponent<Collider2D>().bounds.min.z)+new Vector3(GetComponent<Collider2D>().bounds.size.x*0.5f,0,0);
			}
			effects.SpawnEffect(EffectsType.SkillGlow,ButtomPos(),false,null);
			ZombieAttackSound();
		}
		if(e.ToString()=="Skill01"){
			potionEffect.Play();
			potionTimes = 3;
			AudioManager.OnAudioPlay("PotionActivate",1f,1f,false,0);
			ClearSp();
		}
		if(e.ToString()=="Skill02Attack"){
			HitProptery hit = player.SkillHit(SkillType.Skill01);
			AudioManager.OnAudioPlay("Slash",1f,1f,false,0);
			for (int i = 0; i < attackTargets.Count; i++) {
				attackTargets[i].GetComponent<Enemys>().Hurt(hit);
				SkillData data = new SkillData(character,SkillType.Skill01);
				// Every target hurt by this event also gets AssassinDropCoins with the player's
				// strength.
				attackTargets[i].GetComponent<Enemys>().AssassinDropCoins(player.strength);
			}
			if(potionTimes>=0){
				StartCoroutine(PotionAttack());
			}
		}
		if (e.ToString()=="OpToZero"){
			// Fades the skeleton alpha to 0 over 0.35 s. The OpToOne event later restores alpha,
			// flip and startPos.
			HOTween.To(ani.skeleton,0.35f,"A",0);
			AudioManager.OnAudioPlay("Destory",0.28f,1f,false,0);
		}
		if(e.ToString()=="Skill03Attack"){
			// Kill chance: ct is strength/4 capped at 25 and compared with a uniform 0–100 roll.
			// For example, strength 60 gives ct 15, about a 15% chance of a kill hit; strength 100
			// or more hits the 25 cap.
			float ct = player.strength/4;
			if(ct>=25f) ct = 25f;
			float totalCt = UnityEngine.Random.Range(0f,100f);
			if(totalCt<=ct){
				HitProptery hit = player.Hit;
				hit.isKill = true;
				hit.effectType = HitEffectType.kill;
				for (int i = 0; i < attackTargets.Count; i++) {
					attackTargets[i].GetComponent<Enemys>().Hurt(hit);
				}
				AudioManager.OnAudioPlay("Slash",1f,0.56f,false,0);
			}else{
				HitProptery hit = player.SkillHit(SkillType.Skill02);
				for (int i = 0; i < attackTargets.Count; i++) {
					attackTargets[i].GetComponent<Enemys>().Hurt(hit);
				}
			}
		}
		if(e.ToString()=="OpToOne"){
			ani.skeleton.FlipX = false;
			ani.skeleton.A = 1;
			transform.position = startPos;
		}
    }//HandleEvent

    public override void HandleEnd(AnimationState state, int trackIndex)
    {
		// Both branches end the turn the same way, once the named clip has ended.
		if(state.ToString()=="Attack"||state.ToString()=="Skill01"||state.ToString()=="Skill02") {
			ActionFinished();
			CheckNextAutoFight();
		}
		if(state.ToString()=="Skill03") {
			ActionFinished();
			CheckNextAutoFight();
		}
    }
	public override void Hurt (HitProptery hit)
	{
		base.Hurt (hit);
		if(hit.type==HitType.attack){
			if(player.hp>0)
				AudioManager.OnAudioPlay("ZombieHurt",1f,1f,false,0);
			else
				AudioManager.OnAudioPlay("ZombieHurt",1f,0.65f,false,0);
		}
	}
	public override void Handle_playerTrun ()
	{
		// potion times minus count
		base.Handle_playerTrun();
		// The effect stops once the count drops below zero, matching the >= 0 checks that trigger
		// potion hits.
		potionTimes--;
		if (potionTimes<0)
		{
			potionEffect.Stop();			
		}

	}
    #endregion
    public override void Attack()
    {
		base.Attack();
        NormalAttack();
    }
    public override void Skill(SkillType skillType)
    {
      base.Skill(skillType);
		// Skill01 plays the Skill02 clip and Skill02 plays the Skill03 clip, so their damage comes
		// from the Skill02Attack and Skill03Attack events. Skill03 starts no clip here.
		switch(skillType){
				case SkillType.Skill01:
				ani.state.SetAnimation(0,"Skill02",false);
				attackTargets = GetEnemys(true);
				break;
				case SkillType.Skill02:
				attackTargets = GetEnemys(true);
				ani.state.SetAnimation(0,"Skill03",false);
				break;
				case SkillType.Skill03:
				break;
		}
		// Queues Idle after whatever clip was set. For Skill03 no clip was set, so only Idle is
		// queued.
		ResetState();
		AnalyseUtil.useSkill("assassin",skillType.ToString());
    }//Skill

	void NormalAttack(){
		ani.state.SetAnimation(0,"Attack",false);
		ResetState();
	}
	/// <summary>
	/// After 0.5 s, hurts every current entry of attackTargets with a Skill03 skill hit shown as a
	/// potion effect.
	/// </summary>
	IEnumerator PotionAttack(){
		yield return new WaitForSeconds(0.5f);
		HitProptery hit = player.SkillHit(SkillType.Skill03);
		hit.effectType = HitEffectType.potion;
		for (int i = 0; i < attackTargets.Count; i++) {
			attackTargets[i].GetComponent<Enemys>().Hurt(hit);
		}
	}

	void ZombieAttackSound(){
		AudioManager.OnAudioPlay("ZombieAttack",0.7f,2f,false,0);
	}

	void ResetState()
	{
		ani.state.AddAnimation(0, "Idle", true, 0f);
	}
}
