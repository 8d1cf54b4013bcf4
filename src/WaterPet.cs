/*
 * Works like IceSpider but adds particles. Its turn plays Attack and starts AttackEffect; the
 * Attack event deals the hit to the enemy chosen by the earlier MoveToTarget event and stops that
 * effect. ToBattle plays moveInEffect with the entrance clip.
 */
using UnityEngine;

public class WaterPet : Pets
{
    public HitEffectType effectType;
    public ParticleSystem moveInEffect;
    public ParticleSystem AttackEffect;

    public override void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        // Logs every Spine event name as a warning.
        Debug.LogWarning(e.ToString());
        if (e.ToString() == "MoveToTarget")
        {
            MoveToTarget(0.3f);
        }
        if (e.ToString() == "MoveBack")
        {
            MoveBack(0.3f);
        }
        if (e.ToString() == "Attack")
        {
            HitProptery hit = new HitProptery(HitType.attack);

            hit.danmage = GetDanamage();
            hit.effectType = effectType;

            hit.isCrit = IsCrit();
            if (hit.isCrit)
            {
                hit.danmage *= 2;
            }

            attackTarget.GetComponent<Enemys>().Hurt(hit);
            AttackEffect.Stop();
        }
        if (e.ToString() == "HouJiao")
        {
            AudioManager.OnAudioPlay("WaterElemental", 0.9f, 1.5f, false, 0f);
        }
    }

    public override void ToBattle()
    {
        PlayAnimation("MoveIn");
        AudioManager.OnAudioPlay("WaterHurt", 1f, 1.35f, false, 0f);
        moveInEffect.Play();
    }

    public override void Handle_petTurn()
    {
        PlayAnimation("Attack");
        AttackEffect.Play();
    }
}
