/*
 * Drives the mage character. Init looks up its particle systems by child path, Attack, Skill and
 * AddBuff start Spine clips, and HandleEvent reacts to the clips' events by starting projectile
 * coroutines. Each coroutine tweens a prefab from the WeaponEffects point to the first target's
 * centre, waits until the tween ends, destroys it, then hurts every entry of attackTargets with a
 * fire or ice hit. Turns end in different places: the normal attack, Skill02 and Skill03
 * coroutines end them 0.5 s after impact, Skill01 ends in HandleEnd, and Heal ends through its
 * Finish event and HandleEnd.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class Mage : Players {

    Transform weaponEffects;
    ParticleSystem normalAttackEffect;
    ParticleSystem skill01Effect;
    ParticleSystem skill02Effect;
    ParticleSystem skill03Effect;
	ParticleSystem healEffect;
    public GameObject smallFireBall;
    public GameObject bigFireBall;
    public GameObject iceMagic;
	public override void OnStart ()
	{
		base.OnStart ();
	}
    #region implemented abstract members of Players
    public override void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
		if(e.ToString()=="SkillGlow"){
			effects.SpawnEffect(EffectsType.SkillGlow,ButtomPos(),false,null);
		}
        if (e.ToString() == "Attack")
        {
            
            // The Attack event is sent to a different projectile depending on which clip emitted
            // it.
            if (state.ToString()=="Attack"){
				StartCoroutine(SpawnSmallFireBall());
				normalAttackEffect.Stop();
			}
            if (state.ToString() == "Skill01"){
                StartCoroutine(SpawnSkill01FireBall(e.String));
			}
            if (state.ToString() == "Skill02")
            {
				AudioManager.OnAudioPlay("IceAttack", 1f, 1f, false,0);
                skill02Effect.Stop();
                // The Skill02 weapon effect is stopped and deactivated here. Skill02() reactivates
                // it before its next use.
                skill02Effect.gameObject.SetActive(false);
                StartCoroutine(SpawnSkill02Ice());
            }
            if (state.ToString() == "Skill03"){
                StartCoroutine(SpawnSkill03FireBall());
				skill03Effect.Stop();
            }
        }
		if(e.ToString()=="IsGround"){
			AudioManager.OnAudioPlay("BodyDrop",1f,1f,false,0);
		}
		// Heal is matched on the clip name. Its Start event applies HealthHit to the first buff
		// target through SetHp and plays the heal effect, and its Finish event ends the action.
		if(state.ToString()=="Heal"){
			if(e.String=="Start"){
				HitProptery hit = player.HealthHit();
				buffTargets[0].GetComponent<Players>().SetHp(hit);
				healEffect.Play();
			}
			if(e.String=="Finish"){
				ActionFinished();
			}
		}
		// The base handler runs after the mage's own reactions.
		base.HandleEvent(state,trackIndex,e);
    }//handle
	public override void HandleEnd (Spine.AnimationState state, int trackIndex)
	{
		// Skill01's turn ends here, not in its coroutine. The effects lit in Skill01 are stopped,
		// the turn is handed on, and SP is cleared.
		if(state.ToString()=="Skill01"){
			normalAttackEffect.Stop();
			skill01Effect.Stop();
			CheckNextAutoFight();
			ActionFinished();
			ClearSp();
		}
		if(state.ToString()=="Heal"){
			ActionFinished();
		}
	}

	public override void Hurt (HitProptery hit)
	{
		base.Hurt (hit);
		if(hit.type==HitType.attack){
			if(player.hp>0)
				AudioManager.OnAudioPlay("WarriorHurt",1f,1.5f,false,0);
			else
				AudioManager.OnAudioPlay("WarriorHurt",1f,1.0f,false,0);
		}
	}
	#endregion

    public override void Init()
    {
		// weaponEffects and every effect field are assigned only here, so Init must run before any
		// attack or skill. The named child paths must exist.
		weaponEffects = transform.FindChild("WeaponEffects");
		normalAttackEffect = transform.FindChild("WeaponEffects").FindChild("NormalAttackEffect").GetComponent<ParticleSystem>();
        skill01Effect = transform.FindChild("Effects").FindChild("Skill01Effect").GetComponent<ParticleSystem>();
        skill03Effect = transform.FindChild("WeaponEffects").FindChild("Skill03Effect").GetComponent<ParticleSystem>();
        skill02Effect = transform.FindChild("WeaponEffects").FindChild("Skill02Effect").GetComponent<ParticleSystem>();
		healEffect = transform.FindChild("WeaponEffects").FindChild("HealEffect").GetComponent<ParticleSystem>();
        base.Init();
    }
	public override void AddBuff ()
	{
		base.AddBuff ();
		// For the mage a buff action plays the Heal clip, whose events deliver the healing.
		Heal();
	}
    public override void Attack()
    {
		base.Attack();
		NormalAttack();
    }
    public override void Skill(SkillType skillType)
    {
        base.Skill(skillType);
        switch (skillType)
        {
            case SkillType.Skill01:
            Skill01();
                break;
            case SkillType.Skill02:
            Skill02();
                break;
            case SkillType.Skill03:
            Skill03();
            break;
        }
		AnalyseUtil.useSkill("mage",skillType.ToString());
    }

	void Heal(){
		ani.state.SetAnimation(0,"Heal",false);
		ani.state.AddAnimation(0,"Idle",true,0);
	}
	void NormalAttack(){
		normalAttackEffect.Play();
		AudioManager.OnAudioPlay("FireUp",0.6f,1f,true,1);
		ani.state.SetAnimation(0,"Attack",false);
		ani.state.AddAnimation(0,"Idle",true,0);
	}
    void Skill01()
    {
		
		
		AudioManager.OnAudioPlay("FireUp",0.5f,1f,true,3);
        // Without targets only the sound plays. No clip starts, so no Attack event or HandleEnd
        // for Skill01 follows.
        if (GetEnemys(true).Count > 0)
        {
            normalAttackEffect.Play();
            skill01Effect.Play();
            ani.state.SetAnimation(0, "Skill01", false);
            ani.state.AddAnimation(0, "Idle", true, 0);
        }
    }
    void Skill02()
    {
        // Reactivation is needed because the Skill02 Attack event deactivates this object.
        skill02Effect.gameObject.SetActive(true);
        skill02Effect.Play();
        ani.state.SetAnimation(0, "Skill02", false);
        ani.state.AddAnimation(0, "Idle", true, 0);
    }
    void Skill03()
    {
       skill03Effect.Play();
	   AudioManager.OnAudioPlay("FireUp",0.5f,1f,true,2.5f);
       ani.state.SetAnimation(0, "Skill03", false);
       ani.state.AddAnimation(0, "Idle", true, 0);
    }
	IEnumerator SpawnSmallFireBall()
    {
        GameObject fireBallClone = Instantiate(smallFireBall, weaponEffects.position, Quaternion.identity);
        // Flies to the target's CenterPos, while LookAt aims at its collider bounds centre.
        HOTween.To(fireBallClone.transform, 0.3f, new TweenParms().Prop("position", attackTargets[0].GetComponent<Enemys>().CenterPos()).Ease(EaseType.EaseOutQuad));
        fireBallClone.transform.LookAt(attackTargets[0].GetComponent<Enemys>().Collider2DBounds.center);
        while (HOTween.IsTweening(fireBallClone.transform))
        {
            yield return null;
        }
        Destroy(fireBallClone.gameObject);
        for (int i = 0; i < attackTargets.Count; i++)
        {
			HitProptery hit = player.MagicHit();
			hit.effectType = HitEffectType.fire;
			attackTargets[i].GetComponent<Enemys>().Hurt(hit);
        }
        // A normal attack adds SP, whereas the skill projectiles clear it.
        SetSp(false, 0);
        yield return new WaitForSeconds(0.5f);
        CheckNextAutoFight();
		ActionFinished();
	}
	/// <summary>
	/// Re-queries GetEnemys(true). With no targets, no fireball spawns and no damage is dealt. The
	/// fireball starts 5 units above the weapon point.
	/// </summary>
	IEnumerator SpawnSkill01FireBall(string name)
    {
        attackTargets = GetEnemys(true);
        if (attackTargets.Count > 0)
        {
            GameObject fireBallClone = Instantiate(smallFireBall, weaponEffects.position + new Vector3(0, 5, 0), Quaternion.identity);
            HOTween.To(fireBallClone.transform, 0.30f, new TweenParms().Prop("position", attackTargets[0].GetComponent<Enemys>().CenterPos()).Ease(EaseType.EaseOutQuad));
            fireBallClone.transform.LookAt(attackTargets[0].GetComponent<Enemys>().Collider2DBounds.center);
            while (HOTween.IsTweening(fireBallClone.transform))
            {
                yield return null;
            }
            Destroy(fireBallClone.gameObject);
            for (int i = 0; i < attackTargets.Count; i++)
            {
                HitProptery hit = player.SkillHit(SkillType.Skill01);
                hit.effectType = HitEffectType.fire;
                attackTargets[i].GetComponent<Enemys>().Hurt(hit);
            }
        }
    }
    /// <summary>
    /// Ice projectile with a 0.35 s flight. SP is cleared on impact, before damage is applied.
    /// </summary>
    IEnumerator SpawnSkill02Ice()
    {
		attackTargets = GetEnemys(true);
        GameObject skillIceClone = Instantiate(iceMagic, weaponEffects.position, Quaternion.identity);
        HOTween.To(skillIceClone.transform, 0.35f, new TweenParms().Prop("position", attackTargets[0].GetComponent<Enemys>().CenterPos()).Ease(EaseType.EaseOutQuad));
        skillIceClone.transform.LookAt(attackTargets[0].GetComponent<Enemys>().Collider2DBounds.center);
        while (HOTween.IsTweening(skillIceClone.transform))
        {
            yield return null;
        }
		ClearSp();
        Destroy(skillIceClone.gameObject);
        for (int i = 0; i < attackTargets.Count; i++)
        {
			HitProptery hit = player.SkillHit(SkillType.Skill02);
			hit.effectType = HitEffectType.ice;
			attackTargets[i].GetComponent<Enemys>().Hurt(hit);
        }
 		yield return new WaitForSeconds(0.5f);
 		CheckNextAutoFight();
		ActionFinished();
    }
	/// <summary>
	/// Big fireball with a slower 0.5 s flight than the 0.3 s small one.
	/// </summary>
	IEnumerator SpawnSkill03FireBall(){
		attackTargets = GetEnemys(true);
        GameObject fireBallClone = Instantiate(bigFireBall, weaponEffects.position, Quaternion.identity);
        HOTween.To(fireBallClone.transform, 0.5f, new TweenParms().Prop("position", attackTargets[0].GetComponent<Enemys>().CenterPos()).Ease(EaseType.EaseOutQuad));
        fireBallClone.transform.LookAt(attackTargets[0].GetComponent<Enemys>().Collider2DBounds.center);
        while (HOTween.IsTweening(fireBallClone.transform))
        {
            yield return null;
        }
		ClearSp();
        Destroy(fireBallClone.gameObject);
        for (int i = 0; i < attackTargets.Count; i++)
        {
			HitProptery hit = player.SkillHit(SkillType.Skill03);
			hit.effectType = HitEffectType.fire;
			attackTargets[i].GetComponent<Enemys>().Hurt(hit);
        }
 		yield return new WaitForSeconds(0.5f);
 		CheckNextAutoFight();
		ActionFinished();
	}
}
