/*
 * A melee pet whose whole attack is driven by events inside its Spine "Attack" clip. The turn
 * handler only plays that clip: the "MoveToTarget" event tweens the pet to a random enemy,
 * "Attack" deals the damage and "MoveBack" returns it. ToBattle plays an entrance clip with a
 * sound.
 */
using UnityEngine;

public class IceSpider : Pets 
{
    public HitEffectType effectType;
    public override void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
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
            // Uses attackTarget as set by the earlier MoveToTarget event, so the clip must fire
            // that event before this one.
            HitProptery hit = new HitProptery(HitType.attack);

            hit.danmage = GetDanamage();
            hit.effectType = effectType;

            hit.isCrit = IsCrit();
            if (hit.isCrit)
            {
                hit.danmage *= 2;
            }

            attackTarget.GetComponent<Enemys>().Hurt(hit);
        }
        if (e.ToString() == "HouJiao")
        {
            AudioManager.OnAudioPlay("SpiderHurt", 0.9f, 1.2f, false, 0f);
        }
    }

    public override void ToBattle()
    {
        PlayAnimation("Skill04");
        AudioManager.OnAudioPlay("SpiderHurt", 1f, 1.35f, false, 0f);
    }

    public override void Handle_petTurn()
    {
        PlayAnimation("Attack");
    }
}
