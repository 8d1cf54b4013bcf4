/*
 * A melee pet that times its turn with a coroutine instead of clip events. It tweens to a random
 * enemy for 0.3 s, plays Attack, waits 0.5 s, tweens back for 0.3 s and then hands the turn to the
 * player. The Attack event hits attackTarget, which MoveToTarget set at the start of the turn.
 */
using UnityEngine;
using System.Collections;

public class SlimPet : Pets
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
			HitProptery hit = new HitProptery(HitType.attack);

			hit.danmage = GetDanamage();
			hit.effectType = effectType;

			hit.isCrit = IsCrit();
			if (hit.isCrit)
			{
				hit.danmage*=2;
			}

			attackTarget.GetComponent<Enemys>().Hurt(hit);
        }
    }

    public override void ToBattle()
    {
        PlayAnimation("MoveIn");
        AudioManager.OnAudioPlay("WaterHurt", 1f, 1.35f, false, 0f);
    }

    public override void Handle_petTurn()
    {
        StartCoroutine(NormalAttack());
    }

    IEnumerator NormalAttack()
    {
        MoveToTarget(0.3f);
        yield return new WaitForSeconds(0.3f);
        PlayAnimation("Attack");
        yield return new WaitForSeconds(0.5f);
        MoveBack(0.3f);
        yield return new WaitForSeconds(0.3f);
		// The turn ends on this fixed timing, 1.1 s after it began.
		Manager.Level.OnPlayerTrun();
    }
}
