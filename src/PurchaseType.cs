/*
 * Purchase kinds: Coins is 0, SkillStone is 1 and Keys is 2.
 */
using UnityEngine;

public enum PurchaseType {
	Coins, SkillStone,Keys
}
