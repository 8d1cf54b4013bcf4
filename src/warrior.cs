/*
 * Warrior hero built on Players. Each action starts a coroutine that plays Spine animations and
 * moves the hero with HOTween. Damage, SP changes, sounds and effects fire from a Spine event
 * handler registered in OnStart, keyed on the event name. Each coroutine ends with calls such as
 * CheckNextAutoFight, ActionFinished or SwitchAniState, which return control to the shared Players
 * flow.
 */
using UnityEngine;
using System.Collections;
using Spine;
using Holoville.HOTween;

public class warrior : Players
{
    public Whirlwind whirlwindEffect;
    public ParticleSystem skill01Effect;
    public ParticleSystem skill03Effect;
    public ParticleSystem WindEffect;

    public override void OnStart()
    {
        base.OnStart();

        // The handler compares each event's string and the state's string, so the animation data
        // must emit events with exactly these names.
        ani.state.Event += delegate(Spine.AnimationState state, int trackIndex, Spine.Event e)
        {
            Manager.warriorTestStr = e.ToString() + " " + state.ToString();
            //攻击触发
            if (e.ToString() == "Attack")
            {
                if (state.ToString() == "Attack")
                {
                    // Only during the plain attack animation is SP changed on the hit frame,
                    // through SetSp(false, 0).
                    SetSp(false, 0);
                }
                Manager.warriorTestStr += "1";
                //受击方法
                for (int i = 0; i < attackTargets.Count; i++)
                {
                    var _hit = player.Hit;
                    // During Skill03 every hit uses the skill's hit data instead of the normal
                    // attack hit, so each rotation hit event deals skill damage.
                    if (state.ToString() == "Skill03")
                    {
                        _hit = player.SkillHit(skillType);
                    }

                    // Targets that are null or already destroyed are skipped.
                    if (attackTargets[i])
                    {
                        attackTargets[i].GetComponent<Enemys>().Hurt(_hit);
                    }
                }
                Manager.warriorTestStr += "2";
                AudioManager.OnAudioPlay("Slash", 1f, 0.8f, false, 0f);
                Manager.warriorTestStr += "3";
                if (state.ToString() == "Attack")
                {
                    AudioManager.OnAudioPlay("HumanAttack01", 0.8f, 1.6f, false, 0f);
                }
                Manager.warriorTestStr += "4";
            }
            //技能1触发
            if (e.ToString() == "Skill01")
            {
                skill01Effect.Stop();
                ClearSp();
                // One skill hit is built and given the small ground-hit effect, then applied to
                // every target gathered by Skill01.
                var _hit = player.SkillHit(skillType);
                _hit.effectType = HitEffectType.groundHitSmall;
                for (int i = 0; i < attackTargets.Count; i++)
                {
                    attackTargets[i].GetComponent<Enemys>().Hurt(_hit);
                }
                AudioManager.OnAudioPlay("Slash", 1f, 0.7f, false, 0f);
                AudioManager.OnAudioPlay("HumanAttack01", 0.8f, 1.3f, false, 0f);
                CameraManager.CameraNosie();
            }
            //技能3触发
            if (e.ToString() == "StartRotate")
            {
                // The hero shakes upward by 0.2 for 1.8 s while the rotation effect plays.
                HOTween.Shake(transform, 1.8f, new TweenParms().Prop("position", transform.position + new Vector3(0, 0.2f, 0)), 0.1f, 0.12f);
                skill03Effect.Play();
            }
            if (e.ToString() == "StopRotate")
            {
                skill03Effect.Stop();
            }
            //各个技能汇聚
            if (e.ToString() == "SkillGlow")
            {
                effects.SpawnEffect(EffectsType.SkillGlow, ButtomPos(), false, null);
            }
            //技能1强化发射
            if (e.ToString() == "Skill01PowerUp")
            {
                skill01Effect.Play();
               AudioManager.OnAudioPlay("StarShine", 1f, 1f, false, 0f);
            }

            //落地音效
            if (e.ToString() == "IsGround")
            {
                AudioManager.OnAudioPlay("BodyDrop", 1f, 1f, false, 0f);
            }

        };
    }

    public override void Skill(SkillType skillType)
    {
        // The base call runs first, then the matching coroutine starts; a skill type with no case
        // starts no coroutine but is still recorded by the analytics call.
        base.Skill(skillType);
        switch (skillType)
        {
            case SkillType.Skill01:
                StartCoroutine(Skill01());
                break;
            case SkillType.Skill02:
                StartCoroutine(Skill02());
                break;
            case SkillType.Skill03:
                StartCoroutine(Skill03());
                break;
        }
        AnalyseUtil.useSkill("warrior", skillType.ToString());
    }

    public override void Attack()
    {
        StartCoroutine(NormalAttack());
        base.Attack();
    }

    public override void AddBuff()
    {
        base.AddBuff();
        StartCoroutine(AddBuffSetUp());
    }

    public override void Hurt(HitProptery hit)
    {
        base.Hurt(hit);
        if (hit.type == HitType.attack)
        {
            // Attack hits play the hurt sound at pitch 1.2 while the hero is alive and at 1.0 on
            // the killing blow; heals and other hit types play no sound.
            if (player.hp > 0)
            {
                AudioManager.OnAudioPlay("WarriorHurt", 1f, 1.2f, false, 0f);
                
            }else
            {
                AudioManager.OnAudioPlay("WarriorHurt", 1f, 1f, false, 0f);
            }
        }
    }

    IEnumerator AddBuffSetUp()
    {
        ani.state.SetAnimation(0, "AddBuff", false);
        ani.state.AddAnimation(0, "Idle", true, 0f);
        addBuffEffect.Play();
        // The shield is added 0.25 s in, partway through the buff animation.
        yield return new WaitForSeconds(0.25f);
        AddBuffs(BuffType.shield);
        ActionFinished();
    }

    //攻击方法
    IEnumerator NormalAttack()
    {
        // The hero moves to the lower-left corner of the first target's collider bounds.
        HOTween.To(transform, 0.5f, new TweenParms().Prop("position", attackTargets[0].GetComponent<Collider2D>().bounds.min).Ease(EaseType.EaseOutSine));
        ani.state.SetAnimation(0, "MoveToTarget", false);
        ani.state.AddAnimation(0, "Attack", false, 0f);
        // The wait of 1.35 s covers the 0.5 s approach plus the attack animation, whose Attack
        // event deals the damage.
        yield return new WaitForSeconds(1.35f);
        CheckNextAutoFight();
        ani.state.SetAnimation(0, "MoveBack", false);
        HOTween.To(transform, 0.25f, new TweenParms().Prop("position", startPos).Ease(EaseType.EaseOutSine));
        yield return new WaitForSeconds(0.25f);
        ActionFinished();
        SwitchAniState(PlayerAniType.Idle);
    }

    //技能一
    IEnumerator Skill01()
    {
        // The targets are gathered here, and Spine's Skill01 event later hits them; with no
        // targets the coroutine does nothing.
        attackTargets = GetEnemys(true);
        if (attackTargets.Count > 0)
        {
            HOTween.To(transform, 0.5f, new TweenParms().Prop("position", attackTargets[0].GetComponent<Collider2D>().bounds.min).Ease(EaseType.EaseOutSine));
            ani.state.SetAnimation(0, "MoveToTarget", false);
            ani.state.AddAnimation(0, "Skill01", false, 0f);
            // Together the waits total 2.1 s: 0.5 s to arrive, then 1.6 s for the Skill01
            // animation.
            yield return new WaitForSeconds(0.5f);
            //粒子特效在spine里
            yield return new WaitForSeconds(1.6f);
            ani.state.SetAnimation(0, "MoveBack", false);
            HOTween.To(transform, 0.25f, new TweenParms().Prop("position", startPos).Ease(EaseType.EaseOutSine));
            yield return new WaitForSeconds(0.25f);
            CheckNextAutoFight();
            ActionFinished();
            SwitchAniState(PlayerAniType.Idle);

        }
    }

    //技能2
    IEnumerator Skill02()
    {
        // Skill02 applies the same shield buff as AddBuff but to every player, and it also clears
        // SP and checks for the next auto-fight.
        buffTargets = GetPlayers();
        ani.state.SetAnimation(0, "AddBuff", false);
        ani.state.AddAnimation(0, "Idle", true, 0f);
        addBuffEffect.Play();
        yield return new WaitForSeconds(0.25f);
        AddBuffs(BuffType.shield);
        ClearSp();
        CheckNextAutoFight();
        ActionFinished();
    }

    //技能3
    IEnumerator Skill03()
    {
        var pos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
        // This gives half the right screen edge's world x: with the edge at x=8, the hero moves to
        // x=4 and keeps its y and z.
        float targetX = pos.x - pos.x / 2f;
        HOTween.To(transform, 0.5f, new TweenParms().Prop("position", new Vector3(targetX, transform.position.y, transform.position.z)).Ease(EaseType.EaseOutSine));
        ani.state.SetAnimation(0, "MoveToTarget", false);
        ani.state.AddAnimation(0, "Skill03", false, 0f);
        attackTargets = GetEnemys(false);

        ClearSp();

        // The 2.5 s wait covers the move and the Skill03 rotation, whose Attack events deal the
        // damage.
        yield return new WaitForSeconds(2.5f);
        CheckNextAutoFight();
        ani.state.SetAnimation(0, "MoveBack", false);
        HOTween.To(transform, 0.25f, new TweenParms().Prop("position", startPos).Ease(EaseType.EaseOutSine));
        yield return new WaitForSeconds(0.25f);
        SwitchAniState(PlayerAniType.Idle);
        ActionFinished();
    }



    /// <summary>
    /// Only the Attack and Idle types change the animation; Idle loops and Attack plays once.
    /// </summary>
    void SwitchAniState(PlayerAniType type)
    {
        switch (type)
        {
            case PlayerAniType.Attack:
                ani.state.SetAnimation(0, "Attack", false);
                break;
            case PlayerAniType.Idle:
                ani.state.SetAnimation(0, "Idle", true);
                break;
        }
    }
}
