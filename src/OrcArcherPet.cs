/*
 * A ranged pet. Its turn plays "ArcherAttack", and that clip's event of the same name starts
 * SpawnArrow. The coroutine flies an arrow effect from jianPos to a random enemy's collider
 * center, applies the hit when it lands, removes the arrow and hands the turn to the player.
 */
using UnityEngine;

using System.Collections;
using Holoville.HOTween;

public class OrcArcherPet : Pets
{
    public HitEffectType effectType;
    public Transform jianPos;
    public override void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        if (e.ToString() == "ArcherAttack")
        {
            StartCoroutine(SpawnArrow());
        }
    }

    public override void ToBattle()
    {
    }

    public override void Handle_petTurn()
    {
        PlayAnimation("ArcherAttack");
    }

    IEnumerator SpawnArrow()
    {

        // The enemy is chosen once, before the flight, so the hit goes to the same enemy the arrow
        // flew at.
        GameObject go = GetAttackTraget();
        string name = AttackEffectType.OrcJian.ToString();
        
        Vector3 fromPos = jianPos.position;
        Vector3 to = go.GetComponent<Collider2D>().bounds.center;
        GameObject effect = Resources.Load<GameObject>("FX/Effects/" + name);
        
        // When the prefab does not load, nothing below runs: no sound, no damage and no
        // OnPlayerTrun call.
        if (effect)
        {
            AudioManager.OnAudioPlay("Slash", 1f, 2f,false,0f);
            GameObject attackEffect = Instantiate(effect, fromPos, Quaternion.identity);
            attackEffect.transform.LookAt(to);
            HOTween.To(attackEffect.transform, 0.3f, new TweenParms().Prop("position", to).Ease(EaseType.EaseOutQuad));
            // Waits exactly the 0.3 s tween length so the damage lands as the arrow arrives.
            yield return new WaitForSeconds(0.3f);
            HitProptery hit = new HitProptery(HitType.attack);

            hit.danmage = GetDanamage();
            hit.effectType = effectType;

            hit.isCrit = IsCrit();
            // A crit doubles the damage, for example 15 becomes 30.
            if (hit.isCrit)
            {
                hit.danmage *= 2;
            }

            go.GetComponent<Enemys>().Hurt(hit);
            Destroy(attackEffect.gameObject);
            Manager.Level.OnPlayerTrun();
        }
    }
}
