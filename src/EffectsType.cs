/*
 * Names visual effects, from LevelUpGlow at 0 to Critcal at 8.
 */
using UnityEngine;

public enum EffectsType
{   
    //玩家角色
   LevelUpGlow,
   Hit,
   SmallHeal,
   SpPotionEffect,
   SkillGlow,
   GroundHit,
   LightningAttack,
   FrozenEffect,
   Critcal

}
