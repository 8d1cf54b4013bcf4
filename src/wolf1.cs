/*
 * Drives a Spine-animated wolf enemy of three kinds: gray, white and king. Attack and Skill start
 * an animation that queues a looping Idle after it. HandleStart, HandleEvent and HandleEnd react
 * to that animation's named events to tween toward the first attack target, deal damage, play
 * effects and sounds, and tween back to startPos. Each action finishes through AttackFinished,
 * called when the move-back tween completes or, for Skill03, when its animation ends.
 */
using UnityEngine;
using Holoville.HOTween;
public class Wolf1 : Enemys
{
	public enum type
	{
		Wolf_Gray,
		Wolf_White,
		Wolf_King
	}//战狼类型：灰狼，白狼，狼王
	public type _type;//战狼的类型
	public ParticleSystem skillGlow;
	public ParticleSystem smoke;
	public GameObject spawnEnemy;
	public override void Init ()//初始化战狼
	{
		base.Init ();
	}
	public override void OnStart ()//动画初始化时候添加动作
	{
		ani.state.SetAnimation (0, "MoveIn", false);
		ani.state.AddAnimation (0, "Idle", true, 0);
		base.OnStart ();
		if (_type == type.Wolf_King)
			ani.skeleton.SetAttachment ("Weapon", "Weapon");
	}
	public override void HandleStart (Spine.AnimationState state, int trackIndex)//技能特效开始：2，3
	{
		// The animation is identified by comparing the state's string form with the animation
		// names; the glow starts here only for Skill02 and Skill03.
		if (state.ToString () == "Skill02" || state.ToString () == "Skill03") {
			skillGlow.Play ();
			SkillGlowAudioPlay();
		}
	}
	public override void HandleEvent (Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		if (state.ToString () == "Attack" || state.ToString () == "Skill01") {//普通攻击和技能1
			if (e.ToString () == "MoveToTarget") {//移动到目标
				Vector3 pos = GetPlayerPos (attackTargets [0]);
				// Dashes to the target over 0.3 seconds, and the ready sound plays when the tween
				// step completes.
				HOTween.To (transform, 0.3f, new TweenParms ().Prop ("position", pos).Ease (EaseType.EaseOutQuad).OnStepComplete (delegate() {
					AttackAudio();
				}));
			}
			if (e.ToString () == "Skill01Glow") {//技能1特效
				skillGlow.Play ();
				SkillGlowAudioPlay();
			}
			if (e.ToString () == "Attack") {//攻击
				AudioManager.OnAudioPlay("WolfAttack",0.35f,1.5f,false,0);
				// Attack and Skill01 deal a 1x bite hit, while Skill02 deals a 3x plain hit.
				EnemyAttack (GetDanmage (1f, HitEffectType.bite));
				if (state.ToString () == "Attack") {
					// Only the plain Attack of the white wolf and the king calls SetSp here;
					// Skill01 and Skill02 call ClearSp on their move back instead.
					if(_type==type.Wolf_White || _type==type.Wolf_King)
						SetSp(false,0);
				}
			}
			if (e.ToString () == "MoveBack") {//回退
				if(state.ToString ()=="Skill01")
					ClearSp();
				Vector3 pos = startPos;
				HOTween.To (transform, 0.3f, new TweenParms ().Prop ("position", pos).Ease (EaseType.EaseOutQuad).OnStepComplete (AttackFinished));
			}
		}
		// Checked for every animation, so any landing after a knock-up plays the drop sound.
		if (e.ToString () == "IsGround")//击飞落地
			AudioManager.OnAudioPlay ("BodyDrop",1f,1.35f,false,0);
		if (state.ToString () == "Skill02") {//技能2
			if(e.ToString()=="Smoke")
			{
				smoke.Play();
				AudioManager.OnAudioPlay("WolfFoot",1f,1.5f,true,0.65f);
			}
			if (e.ToString () == "MoveToTarget") {//移动到目标
				AudioManager.OnAudioPlay("WolfSkill02",1f,0.75f,false,0);
				Vector3 pos = GetPlayerPos (attackTargets [0]);
				// Skill02 dashes in 0.1 seconds with no completion callback; only its MoveBack
				// tween calls AttackFinished.
				HOTween.To (transform, 0.1f, new TweenParms ().Prop ("position", pos).Ease (EaseType.EaseOutQuad));
			}
			if (e.ToString () == "Attack") {//攻击
				EnemyAttack (GetDanmage (3f, HitEffectType.hit));
			}
			if (e.ToString () == "MoveBack") {//回退
				ClearSp();
				Vector3 pos = startPos;
				HOTween.To (transform, 0.3f, new TweenParms ().Prop ("position", pos).Ease (EaseType.EaseOutQuad).OnStepComplete (AttackFinished));
			}
		}
		if (state.ToString () == "Skill03") {
			if (e.ToString () == "Spawn") {
				enemyManager.SpawnEnemyInAction (spawnEnemy, 2);
				ClearSp();
			}
		}
	}
	void AttackAudio()
	{
		AudioManager.OnAudioPlay("WolfAttackReady",0.9f,0.7f,false,0);
	}
	public override void HandleEnd (Spine.AnimationState state, int trackIndex)//动作结束
	{
		// Skill03 has no move-back event, so the end of its animation finishes the action.
		if (state.ToString () == "Skill03") {
			AttackFinished ();
		}
	}
	public override void Attack ()//普通攻击
	{
		NormalAttack ();
		base.Attack ();
	}
	public override void Skill ()//技能
	{
		// The gray wolf's Skill does nothing.
		if (_type == type.Wolf_White) {//白狼用技能1，灰狼只有普通攻击
			Skill01();
		}
		if (_type == type.Wolf_King) {//狼王用技能2，3
			// Random.Range with ints returns 0 to 99, so values 51 to 99 (49 of 100) pick Skill02
			// and the other 51 pick Skill03.
			bool ran = Random.Range(0,100)>50;
			if(ran)
				Skill02 ();
			else 
				Skill03();

		}
	}
	public override void HurtHp (HitProptery hit)
	{
		base.HurtHp (hit);
		// hp is read after base.HurtHp applies the damage; at zero or below, the hurt sound plays
		// with an extra 0.8 argument.
		if(hp>0)
			AudioManager.OnAudioPlay("WolfHurt",0.7f);
		else
			AudioManager.OnAudioPlay("WolfHurt",0.7f,0.8f);
	}
	void NormalAttack ()//普通攻击
	{
		ani.state.SetAnimation (0, "Attack", false);
		ani.state.AddAnimation (0, "Idle", true, 0);
	}
	void Skill01 ()//技能1
	{
		ani.state.SetAnimation (0, "Skill01", false);
		ani.state.AddAnimation (0, "Idle", true, 0);
	}
	void Skill02 ()//技能2
	{
		ani.state.SetAnimation (0, "Skill02", false);
		ani.state.AddAnimation (0, "Idle", true, 0);
	}
	void Skill03 ()//技能3
	{
		AudioManager.OnAudioPlay("WolfSkill03",1f,1.35f,false,0);
		ani.state.SetAnimation (0, "Skill03", false);
		ani.state.AddAnimation (0, "Idle", true, 0);
	}

}
