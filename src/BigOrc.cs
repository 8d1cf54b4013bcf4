/*
 * Drives a Spine-animated orc enemy whose variant, chosen by _type, decides which animation Attack
 * and Skill play and how the Attack event deals damage. Attack and Skill set a one-shot animation
 * on track 0 and queue a looping Idle after it. The animation then fires named events into
 * HandleEvent, which moves the orc, applies damage, spawns effects and adjusts sp. HandleEnd calls
 * AttackFinished when one of the listed attack or skill animations completes, so any new animation
 * name has to be added there too.
 */
using UnityEngine;
using Spine;

public class BigOrc : Enemys
{

    /// <summary>
    /// Variant that selects the animations in Attack and Skill and the damage branch in
    /// HandleEvent.
    /// </summary>
    public type _type;


    /// <summary>
    /// Played when the mage starts MageAttack; at the Attack event each one launches a small
    /// fireball and is stopped when that fireball lands.
    /// </summary>
    public ParticleSystem[] smallFires;
    /// <summary>
    /// Like smallFires but for Mage1Skill01: big fireballs that pass 3 to GetDanmage instead of 1.
    /// </summary>
    public ParticleSystem[] bigFires;


    public enum type
    {
        warrior1,
        mage1,
        boss1,
        boss2,
    }

    public override void Init()
    {
        base.Init();
    }

    public override void OnStart()
    {
        base.OnStart();
    }


    public override void HandleEvent(AnimationState state, int trackIndex, Spine.Event e)
    {
        // Events are matched by name string, so each name here must match the event authored in
        // the Spine animation exactly.
        if (e.ToString()== "MoveToTarget")
        {
            MoveToPlayer(0.35f);
        }
        if (e.ToString() == "MoveBack")
        {
            MoveBack(0.35f);
        }

        if (e.ToString() == "Attack")
        {
            switch (_type)
            {
                case type.warrior1:
                    EnemyAttack(GetDanmage(1, HitEffectType.groundHitSmall));
                    SetSp();
                    break;
                case type.mage1:
                    // The mage aims only at the first entry of attackTargets, so that entry must
                    // exist when the Attack event fires.
                    Players player = attackTargets[0].GetComponent<Players>();
                    if (state.ToString()== "MageAttack")
                    {
                        foreach (ParticleSystem effect01 in smallFires)
                        {
                            // Launches one fireball per particle system, and each callback runs
                            // when its fireball arrives. With two systems, damage is applied twice
                            // and sp is raised twice.
                            StartCoroutine(effects.SpawnAttackEffect(AttackEffectType.FireBall_Small_R, effect01.transform.position, player.targetPos(), () =>
                            {
                                EnemyAttack(GetDanmage(1, HitEffectType.fire));
                                effect01.Stop();
                                SetSp();
                            }));
                        }
                    }

                    if (state.ToString() == "Mage1Skill01")
                    {
                        foreach (ParticleSystem effect02 in bigFires)
                        {
                            // Unlike the basic attack, the skill's fireballs do not call SetSp.
                            StartCoroutine(effects.SpawnAttackEffect(AttackEffectType.FireBall_Big_Enemy, effect02.transform.position, player.targetPos(), () =>
                            {
                                EnemyAttack(GetDanmage(3, HitEffectType.fire));
                                effect02.Stop();
                            }));
                        }
                    }
                    break;
                case type.boss1:
                    // Bosses deal damage on every Attack event, but they gain sp only from their
                    // basic attack animation, not from their skill animations.
                    EnemyAttack(GetDanmage(1, HitEffectType.groundHitSmall));
                    if (state.ToString()== "WarriorAttack")
                    {
                        SetSp();
                    }
                    break;
                case type.boss2:
                    EnemyAttack(GetDanmage(1, HitEffectType.groundHitSmall));
                    if (state.ToString() == "WarriorAttack01")
                    {
                        SetSp();
                    }
                    break;
                default:
                    break;
            }
        }

        if (e.ToString()== "IsGround" )
        {
            AudioManager.OnAudioPlay("BodyDrop", 1f, 0.5f);
        }
        if (e.ToString()== "SkillGlow" )
        {
            // Spawns the glow at the orc's feet and empties sp through ClearSp.
            effects.SpawnEffect(EffectsType.SkillGlow, BottomPos());
            ClearSp();
        }

    }



    public override void HandleEnd(AnimationState state, int trackIndex)
    {
        string str = state.ToString();
        // Lists every one-shot animation started by Attack or Skill. When any of them ends, the
        // action is reported as finished.
        if (str=="WarriorAttack" || str == "Boss1Skill01" || str == "MageAttack" || str == "Mage1Skill01" || str == "WarriorAttack01" || str =="Boss2Skill01")
        {
            AttackFinished();
        }
    }

    public override void HurtHp(HitProptery hit)
    {
        base.HurtHp(hit);
        // hp is read after base.HurtHp has applied the hit, so the 0.5 variant of the sound plays
        // only on the killing blow.
        if (hp > 0)
        {
            AudioManager.OnAudioPlay("OrcHurt", 1f, 0.65f);
        }
        else
        {
            AudioManager.OnAudioPlay("OrcHurt", 1f, 0.5f);
        }
    }


    public override void Attack()
    {
        base.Attack();
        // warrior1 and boss1 share the WarriorAttack animation.
        switch (_type)
        {
            case type.warrior1:
                ani.state.SetAnimation(0, "WarriorAttack", false);
                break;
            case type.mage1:
                ani.state.SetAnimation(0, "MageAttack", false);
                // The fires start here so that they are already burning when the Attack event
                // launches them.
                foreach (ParticleSystem fire in smallFires)
                {
                    fire.Play();
                }
                AudioManager.OnAudioPlay("FireUp", 1f, 1f, true, 1.5f);
                break;
            case type.boss1:
                ani.state.SetAnimation(0, "WarriorAttack", false);
                break;
            case type.boss2:
                ani.state.SetAnimation(0, "WarriorAttack01", false);
                break;
            default:
                break;
        }
        // Queued with zero delay so that Idle loops as soon as the one-shot animation finishes.
        ani.state.AddAnimation(0, "Idle", true, 0f);
    }

    public override void Skill()
    {
        base.Skill();
        switch (_type)
        {
            // warrior1 has no separate skill animation and reuses WarriorAttack.
            case type.warrior1:
                ani.state.SetAnimation(0, "WarriorAttack", false);
                break;
            case type.mage1:
                ani.state.SetAnimation(0, "Mage1Skill01", false);
                foreach (ParticleSystem fire in bigFires)
                {
                    fire.Play();
                }
                AudioManager.OnAudioPlay("FireUp", 1f, 1f, true, 1.5f);
                break;
            case type.boss1:
                ani.state.SetAnimation(0, "Boss1Skill01", false);
                break;
            case type.boss2:
                ani.state.SetAnimation(0, "Boss2Skill01", false);
                break;
            default:
                break;
        }
        ani.state.AddAnimation(0, "Idle", true, 0f);
    }

}
