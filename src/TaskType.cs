/*
 * Task kinds; None is -1 and the named kinds run from 0 to 10.
 */
using UnityEngine;

public enum TaskType {
	None = -1,
	Skill_Up = 0,
	Equip_Up = 1,
	Kill_Boss = 2,
	Kill_Pass = 3,
	Pet_Up = 4,
	Use_Potions = 5,
	Finish_Xunbao = 6,
	Finish_Infinity = 7,
	Finish_Tanxian = 8,
	Cost_Diamond = 9,
	Cost_Gold = 10
}
