/*
 * Reasons for spending gold; UNKNOWN is 0 and so the default value.
 */
using UnityEngine;

public enum GoldCost {
	UNKNOWN, UpgradeSkill, UpgradeEquip, UnlockCharacter,UpgradePet,Resolved,OpenChest,AdvanceEquip,BlackMarket
}
