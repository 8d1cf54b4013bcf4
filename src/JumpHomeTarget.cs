/*
 * Targets for jumping home, from PlayerInfo_Equip at 0 to Default at 6.
 */
using UnityEngine;

public enum JumpHomeTarget {
	PlayerInfo_Equip,
	PlayerInfo_Skill,
	Chest,
	Level,
	InfinityBattle,
	Equip_Guide,
	Default
}
