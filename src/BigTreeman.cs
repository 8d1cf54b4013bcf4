/*
 * Drives a Spine-animated tree enemy. Attack and Skill start one-shot animations on track 0
 * followed by a looping Idle. HandleEvent reacts to the named events those animations fire by
 * moving, dealing damage, shaking the camera and playing sounds. HandleEnd reports AttackFinished
 * when Attack, Skill01 or Skill02 completes. The first Skill call always plays Skill01, and later
 * calls pick Skill01 or Skill02 with equal odds.
 */
using UnityEngine;
using Spine;
using System;

public class BigTreeman : Enemys
{

    /// <summary>
    /// Stays false until the first Skill call, which guarantees that call plays Skill01.
    /// </summary>
    private bool useDefaultSkill = false;

    public override void Init()
    {
        base.Init();
    }

    public override void OnStart()
    {
        base.OnStart();
    }


    public override void HurtHp(HitProptery hit)
    {
        base.HurtHp(hit);

        if (hp >0)
        {
            AudioManager.OnAudioPlay("Wood");
        }
        else
        {
            AudioManager.OnAudioPlay("Treeman", 1f, 0.8f);
        }
    }

    public override void HandleEvent(AnimationState state, int trackIndex, Spine.Event e)
    {

        string eventName = e.ToString();
        string aniName = state.ToString();

        if (eventName== "Attack")
        {
            if (aniName == "Attack" || aniName == "Skill01")
            {
                int damagePre = 1;
                // The event's integer tags the hit: 0 also raises sp, and 3 raises the value
                // passed to GetDanmage from 1 to 2.
                if (e.Int==0)
                {
                    SetSp();
                }
                if (e.Int == 3)
                {
                    damagePre = 2;
                }
                effects.SpawnEffect(EffectsType.GroundHit, BottomPos());
                // Targets are recomputed before every ground hit rather than reused from an
                // earlier event.
                attackTargets = GetAttackPlayer(false);
                EnemyAttack(GetDanmage(damagePre, HitEffectType.slash));
                CameraManager.CameraNosieBig();
                AudioManager.OnAudioPlay("GroundHit", 1f, 1.5f);
            }
            if (aniName == "Skill02")
            {
                // Skill02 passes 6 to GetDanmage and skips the ground effect, the camera shake and
                // the sound.
                EnemyAttack(GetDanmage(6, HitEffectType.groundHitSmall));
            }
        }

        if (eventName== "HouJiao" )
        {
            AudioManager.OnAudioPlay("Treeman");
        }

        if (eventName== "SkillGlow" )
        {
            effects.SpawnEffect(EffectsType.SkillGlow, BottomPos());
            ClearSp();
        }

        if (eventName== "MoveToTarget")
        {
            // Unlike BigOrc, this call passes a second argument of 4.5 to MoveToPlayer.
            MoveToPlayer(0.5f, 4.5f);
        }

        if (eventName== "MoveBack")
        {
            MoveBack(0.5f);
        }

        if (e.ToString()== "IsGround" )
        {
            AudioManager.OnAudioPlay("BodyDrop", 1f, 0.8f);
        }
    }

    public override void HandleEnd(AnimationState state, int trackIndex)
    {

        string str = state.ToString();
        if (str == "Attack" || str == "Skill01" || str == "Skill02")
        {
            AttackFinished();
        }
    }


    public override void Attack()
    {
        base.Attack();

        ani.state.SetAnimation(0, "Attack", false);
        ani.state.AddAnimation(0, "Idle", true, 0f);

    }

    public override void Skill()
    {
        base.Skill();
        if (!useDefaultSkill)
        {
            ani.state.SetAnimation(0, "Skill01", false);
            useDefaultSkill = true;
        }
        else
        {
            // Range(0, 100) on ints yields 0 to 99, so the 50 values from 0 to 49 choose Skill01.
            bool roller = UnityEngine.Random.Range(0, 100) < 50;
            if (roller)
            {
                ani.state.SetAnimation(0, "Skill01", false);
            }
            else
            {
                ani.state.SetAnimation(0, "Skill02", false);
            }
        }
        ani.state.AddAnimation(0, "Idle", true, 0f);
    }

}
