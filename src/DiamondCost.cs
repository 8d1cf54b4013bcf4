/*
 * Reasons for spending diamonds; UNKNOWN is 0 and so the default value.
 */
using UnityEngine;

public enum DiamondCost
{
	UNKNOWN, UpgradeSkill, OpenBox,BuyEnergy, BuyItem,ResetSP,BuyPet,UpgradePet,OpenChest,AdvanceEquip,BlackMarket
}
