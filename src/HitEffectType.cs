/*
 * Hit effect kinds, numbered 0 for slash to 11 for handHit.
 */
using UnityEngine;

public enum HitEffectType
{
    slash,
    fire,
    ice,
    hit,
    water,
    bite,
    kill,
    potion,
    lightning,
    groundHitSmall,
    bigIce,
    handHit
}
