/*
 * A totem that strikes every enemy at once. Its turn plays Attack2 and then loops Idle2. The
 * clip's Attack event damages each Enemy-tagged object with lightning and spawns a lightning
 * effect on it, and the turn passes back when Attack2 completes.
 */
using UnityEngine;
public class Totem_Lightning : Pets
{
    public override void Start()
    {
        base.Start();
    }
    public override void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        if (e.ToString() == "Attack")
        {
            attackTargets = GetAllEnemies();
            foreach (var go in attackTargets)
            {
                HitProptery hit = new HitProptery(HitType.attack);
                hit.danmage = GetDanamage();
                hit.effectType = HitEffectType.lightning;

                // Each enemy gets its own crit roll, so one strike can crit some targets and not
                // others.
                hit.isCrit = IsCrit();
                if (hit.isCrit)
                {
                    hit.danmage *= 2;
                }

                go.GetComponent<Enemys>().Hurt(hit);
                effects.SpawnEffect(EffectsType.LightningAttack, go.transform.position);
            }            
        }
        if (e.ToString() == "IsGround")
        {
            AudioManager.OnAudioPlay("Wood", 0.25f, 1.2f, false, 0f);
        }
    }
    public override void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        // Replaces the base check, which waits for Skill or Attack.
        if (state.ToString() == "Attack2")
        {
            Manager.Level.OnPlayerTrun();
        }
    }
    public override void Handle_petTurn()
    {
        base.Handle_petTurn();
        ani.state.SetAnimation(0, "Attack2", false);
        ani.state.AddAnimation(0, "Idle2", true, 0);
    }
    public override void ToBattle()
    {
        base.ToBattle();
        ani.state.SetAnimation(0, "PetShow", false);
        ani.state.AddAnimation(0, "Idle2", true, 0);
    }
}
