/*
 * Potion kinds: HpPotion is 0, SpPotion is 1 and ResurgencePotion is 2.
 */
using UnityEngine;

public enum PotionType{
	HpPotion,SpPotion,ResurgencePotion
}
