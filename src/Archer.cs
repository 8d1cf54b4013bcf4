/*
 * Drives the archer character. Attack and Skill start Spine clips, and the events those clips emit
 * arrive in HandleEvent, which starts arrow coroutines that tween an arrow prefab to the first
 * target and then apply hits to every entry of attackTargets. attackTargets is shared state:
 * Skill01, Skill03 and Skill02Arrow refill it through GetEnemys before their hits land, while
 * Attack does not set it here. The turn ends through CheckNextAutoFight and ActionFinished, called
 * from SpawnArrow when the event's int is 1 or the clip is Skill03, or at the end of the Skill02
 * coroutine.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Spine;
using AnimationState = Spine.AnimationState;
using Event = Spine.Event;
public class Archer : Players
{
	public Transform arrowSpawnPos;
	public Transform arrow;
	public ParticleSystem powerUpGlow;
	public ParticleSystem skill01Effect;
	public ParticleSystem starGlow;
	public ParticleSystem fiveStarGlow;
	public override void OnStart ()
	{
		base.OnStart ();
	}

	#region implemented abstract members of Players
	public override void HandleEvent (AnimationState state, int trackIndex, Event e)
	{
		base.HandleEvent (state, trackIndex, e);
		// Events are matched by their string form. An Attack event with no targets spawns no
		// arrow.
		if(e.ToString()=="Attack"){
            if (attackTargets.Count > 0)
                StartCoroutine(SpawnArrow(e.Int,state.ToString()));
		}
		if(e.ToString()=="Skill02"){
			StartCoroutine(Skill02Arrow());
		}
		if(e.ToString()=="Skill03"){
            if (attackTargets.Count > 0)
                StartCoroutine(SpawnArrow(e.Int, state.ToString()));
            // The charge glow switched on by the PowerUp event goes off once the Skill03 shot is
            // fired.
            powerUpGlow.gameObject.SetActive(false);
		}
		if(e.ToString()=="PowerUp"){
			powerUpGlow.gameObject.SetActive(true);
            powerUpGlow.Play();
		}
		if(e.ToString()=="IsGround"){
			AudioManager.OnAudioPlay("BodyDrop",1f,1f,false,0);
		}
	}
    public override void Attack()
    {
		ani.state.SetAnimation(0,"Attack",false);
		ani.state.AddAnimation(0,"Idle",true,0);
		starGlow.Play();
		// The star sound runs on its own coroutine, delayed 0.4 seconds, so Attack returns at
		// once.
		StartCoroutine(StarShineSoundPlay(0.4f));
		base.Attack();
    }

	IEnumerator StarShineSoundPlay(float delay){
		yield return new WaitForSeconds(delay);
		AudioManager.OnAudioPlay("StarShine",0.75f,1.5f,false,0);
	}
	public override void Skill (SkillType skillType)
	{
		base.Skill (skillType);
		switch(skillType){
			case SkillType.Skill01:
			Skill01();
			break;
			case SkillType.Skill02:
			StartCoroutine(Skill02());
			break;
			case SkillType.Skill03:
			Skill03();
			break;
		}
		AnalyseUtil.useSkill("archer",skillType.ToString());
	}

	public override void Hurt (HitProptery hit)
	{
		base.Hurt (hit);
		if(hit.type==HitType.attack){
			// Pitch is 1.2 while the archer survives the hit and 1.0 on the killing blow.
			if(player.hp>0)
				AudioManager.OnAudioPlay("FemaleHurt",1.0f,1.2f,false,0);
			else
				AudioManager.OnAudioPlay("FemaleHurt",1.0f,1f,false,0);
		}
	}
	#endregion
	void Skill01(){
        // Skill01 plays only when GetEnemys(true) returns at least one target. Otherwise nothing
        // is animated.
        attackTargets = GetEnemys(true);
        if (attackTargets.Count > 0)
        {
            ani.state.SetAnimation(0, "Skill01", false);
            ani.state.AddAnimation(0, "Idle", true, 0);
            skill01Effect.Play();
            starGlow.Play();
            StartCoroutine(StarShineSoundPlay(0.4f));
            effects.SpawnEffect(EffectsType.SkillGlow, ButtomPos(), false, null);
        }
	}
    IEnumerator Skill02()
    {
		fiveStarGlow.Play();
		StartCoroutine(StarShineSoundPlay(0.6f));
		ani.state.SetAnimation(0,"MoveToTarget",false);
		ani.state.AddAnimation(0,"Skill02",false,0);
        // Moves to a fixed point 2.4 units below the world origin over 0.5 s, waits 1.667 s for
        // the Skill02 clip, then tweens back to startPos.
        HOTween.To(transform, 0.5f, new TweenParms().Prop("position", Vector3.zero - new Vector3(0f, 2.4f, 0f)).Ease(EaseType.EaseOutSine));
        yield return new WaitForSeconds(1.667f);
        ani.state.SetAnimation(0, "MoveBack", false);
        ani.state.AddAnimation(0, "Idle", true, 0);
        HOTween.To(transform, 0.5f, new TweenParms().Prop("position", startPos).Ease(EaseType.EaseInSine));
        yield return new WaitForSeconds(0.5f);
		// The turn is closed only after the 0.5 s return tween has had time to finish.
		CheckNextAutoFight();
		ActionFinished();
    }
    IEnumerator Skill02Arrow()
    {
		ClearSp();
		// One arrow is made per target from GetEnemys(false). Each arrow flies for 0.25 s and is
		// destroyed at 0.3 s, and damage waits the same 0.3 s so it lands when the arrows arrive.
		attackTargets = GetEnemys(false);
		for (int i = 0; i < attackTargets.Count; i++)
		{
			Transform _arrow = Instantiate(arrow, arrowSpawnPos.position, Quaternion.identity);
			_arrow.FindChild ("Glow").GetComponent<ParticleSystem> ().Play ();
			_arrow.LookAt(attackTargets[i].transform.position);
			Vector3 targetPos = attackTargets[i].GetComponent<Enemys>().Collider2DBounds.center;
			HOTween.To(_arrow,0.25f,new TweenParms().Prop ("position",targetPos).Ease(EaseType.Linear));
			Destroy(_arrow.gameObject,0.3f);
		}
		yield return new WaitForSeconds(0.3f);
		for (int i = 0; i < attackTargets.Count; i++)
		{
			// Uses the skillType field rather than a fixed Skill02, and SkillHit is called once
			// per target.
			HitProptery hit = player.SkillHit(skillType);
			hit.effectType = HitEffectType.hit;
			attackTargets[i].GetComponent<Enemys>().Hurt(hit);
		}
    }
	void Skill03(){
		attackTargets = GetEnemys(true);
		effects.SpawnEffect(EffectsType.SkillGlow,ButtomPos(),false,null);
		ani.state.SetAnimation(0,"Skill03",false);
		ani.state.AddAnimation(0,"Idle",true,0);
		AudioManager.OnAudioPlay("FireUp",0.6f,1f,true,2f);
	}
	/// <summary>
	/// Flies one arrow to the first target and, only after its tween ends, hurts every target. The
	/// hit is chosen by clip name: Skill01 gives a skill hit, Skill03 a fire skill hit, and
	/// anything else player.Hit. After that, Attack adds SP while skills clear it. After 0.5 s, id
	/// 2 stops the Skill01 effect, and id 1 or a Skill03 clip ends the turn.
	/// </summary>
	IEnumerator SpawnArrow(int id ,string name)
	{
		Transform _arrow = Instantiate(arrow, arrowSpawnPos.position, Quaternion.identity);
		_arrow.LookAt(attackTargets[0].transform.position);
        Vector3 targetPos = attackTargets[0].GetComponent<Enemys>().Collider2DBounds.center;
		HOTween.To(_arrow,0.25f,new TweenParms().Prop ("position",targetPos).Ease(EaseType.EaseOutQuad));
		if(name=="Skill01") _arrow.FindChild ("Glow").GetComponent<ParticleSystem> ().Play ();
		if(name=="Skill03") _arrow.FindChild ("PowerUpGlow").GetComponent<ParticleSystem> ().Play ();
		// Polling the tween each frame ties the hits to the tween's real end rather than to a
		// fixed delay.
		while (HOTween.IsTweening (_arrow)) {
			yield return null;		
		}
		for (int i = 0; i < attackTargets.Count; i++)
		{
			// This default is replaced in every branch below.
			HitProptery hit = new HitProptery(HitType.attack);
			if(name=="Skill01") {
				hit = player.SkillHit(SkillType.Skill01);
				hit.effectType = HitEffectType.hit;
			}
			else if(name=="Skill03") {
				hit = player.SkillHit(SkillType.Skill03);
				hit.effectType = HitEffectType.fire;
			}else{
				hit = player.Hit;
				hit.effectType = HitEffectType.hit;
			}
			Enemys enemy = attackTargets[i].GetComponent<Enemys>();

            enemy.Hurt(hit);
			AudioManager.OnAudioPlay("Slash",1f,2f,false,0);
		}
		if(name=="Attack")
			SetSp(false,0);
		else
			ClearSp();
		Destroy(_arrow.gameObject);
        yield return new WaitForSeconds(0.5f);
		if(id==2)
			skill01Effect.Stop();
		if (id==1||name=="Skill03"){
			CheckNextAutoFight();
			ActionFinished();
		}
	}
}
