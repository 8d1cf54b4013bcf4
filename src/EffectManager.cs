using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using Holoville.HOTween;

/// <summary>
/// Battle effects, found as the "EffectManager" object of the Level scene. Effects are prefabs in
/// Resources named after their type: FX/Effects/&lt;EffectsType or AttackEffectType&gt;,
/// FX/Hits/&lt;HitEffectType&gt;, FX/Buffs/&lt;BuffType&gt;, FX/Texts/HurtText, FX/Texts/ExpText and
/// FX/TargetTip. A missing prefab gives an empty object of that name, so code that looks the effect
/// up by name still finds it.
/// </summary>
public class EffectManager : MonoBehaviour
{
    // Seconds an effect or hurt text stays before it is removed.
    const float effectLife = 2f;
    const float textLife = 1f;
    // Seconds an attack projectile flies.
    const float attackFlyTime = 0.3f;

    /// <summary>
    /// A following effect becomes a child of target (or of this object without one) and stays until
    /// its owner removes it, e.g. the FrozenEffect that Players.UnFrozen destroys; the others are
    /// removed after effectLife.
    /// </summary>
    public void SpawnEffect(EffectsType type, Vector3 pos, bool follow = false, GameObject target = null)
    {
        Transform parent = follow && target != null ? target.transform : transform;
        GameObject go = Spawn("FX/Effects/" + type.ToString(), pos, parent);
        if (!follow)
        {
            Destroy(go, effectLife);
        }
    }

    public void SpawnHitEffect(HitEffectType effectType, Vector3 pos)
    {
        Destroy(Spawn("FX/Hits/" + effectType.ToString(), pos, transform), effectLife);
    }

    /// <summary>
    /// Enemys.CheckFrozen looks for the FrozenEffect child of the enemy.
    /// </summary>
    public void SpawnFrozenEffect(Vector3 pos, Transform target)
    {
        SpawnEffect(EffectsType.FrozenEffect, pos, true, target.gameObject);
    }

    /// <summary>
    /// Damage as "-N" in red (yellow when critical), heals as "+N" in green. A dodge shows "-0".
    /// </summary>
    public void SpawnEnemyHurtText(Vector3 pos, HitProptery hit)
    {
        GameObject go = Spawn("FX/Texts/HurtText", pos, transform);
        Text text = go.GetComponentInChildren<Text>();
        if (text != null)
        {
            if (hit.type == HitType.heal)
            {
                text.text = "+" + hit.danmage;
                text.color = Color.green;
            }
            else
            {
                text.text = "-" + hit.danmage;
                text.color = hit.isCrit ? Color.yellow : Color.red;
            }
        }
        Destroy(go, textLife);
    }

    public void SpawnExpText(int exp, Vector3 pos, float time)
    {
        GameObject go = Spawn("FX/Texts/ExpText", pos, transform);
        Text text = go.GetComponentInChildren<Text>();
        if (text != null)
        {
            text.text = "Exp +" + exp;
        }
        Destroy(go, time);
    }

    /// <summary>
    /// The tip becomes the "TargetTip" child of target that Players and Enemys look for and remove;
    /// width sets its x scale.
    /// </summary>
    public void SpawnTargetTip(Color color, float width, Transform target, Vector3 pos)
    {
        GameObject go = Spawn("FX/TargetTip", pos, target);
        Vector3 scale = go.transform.localScale;
        go.transform.localScale = new Vector3(width, scale.y, scale.z);
        SpriteRenderer sprite = go.GetComponentInChildren<SpriteRenderer>();
        if (sprite != null)
        {
            sprite.color = color;
        }
    }

    /// <summary>
    /// The buff prefab carries a Buffs component, which applies the buff and removes itself.
    /// </summary>
    public void AddBuff(BuffType type, Transform target)
    {
        Spawn("FX/Buffs/" + type.ToString(), target.position, target);
    }

    /// <summary>
    /// Flies the projectile from from to to, then removes it and calls onHit, where the caller deals
    /// the damage.
    /// </summary>
    public IEnumerator SpawnAttackEffect(AttackEffectType type, Vector3 from, Vector3 to, Action onHit)
    {
        GameObject go = Spawn("FX/Effects/" + type.ToString(), from, transform);
        HOTween.To(go.transform, attackFlyTime, new TweenParms().Prop("position", to).Ease(EaseType.EaseOutQuad));
        yield return new WaitForSeconds(attackFlyTime);
        Destroy(go);
        if (onHit != null)
        {
            onHit();
        }
    }

    GameObject Spawn(string path, Vector3 pos, Transform parent)
    {
        string name = path.Substring(path.LastIndexOf('/') + 1);
        GameObject prefab = Resources.Load<GameObject>(path);
        GameObject go = prefab != null ? Instantiate(prefab, pos, Quaternion.identity) : new GameObject(name);
        go.name = name;
        go.transform.SetParent(parent);
        go.transform.position = pos;
        return go;
    }
}
