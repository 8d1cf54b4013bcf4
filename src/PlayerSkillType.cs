/*
 * Three skills for each of four classes follow none at 0, so they take values 1 to 12.
 */
using UnityEngine;

public enum PlayerSkillType
{
	none,
		warrior_skill01,
		warrior_skill02,
		warrior_skill03,
		Archer_skill01,
		Archer_skill02,
		Archer_skill03,
		Mage_skill01,
		Mage_skill02,
		Mage_skill03,
		Assassin_skill01,
		Assassin_skill02,
		Assassin_skill03
}
