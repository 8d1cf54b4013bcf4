/*
 * Small tip kinds, from PotionCount at 0 to NotEnoughPetSlot at 7. UIController raises
 * RequireNetWork.
 */
using UnityEngine;

public enum SmallTipType {
	PotionCount,NotEnoughCoins,NotEnoughDiamonds,NotSelectPlayer,NotEnoughSkillStones,
	NotEnoughArenaPoints,RequireNetWork,NotEnoughPetSlot
}
