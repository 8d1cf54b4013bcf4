/*
 * Names the attack effects, numbered 0 for FireBall_Small_R to 10 for TreemanJian.
 */
using UnityEngine;

public enum AttackEffectType
{
	FireBall_Small_R,
	FireBall_Small_L,
	FireBall_Big_Player,
	FireBall_Big_Enemy,
	WaterBall,
	OrcJian,
	OrcJianFire,
	OrcJianSky,
	IceMagic,
	PotionBall,
	TreemanJian
}
