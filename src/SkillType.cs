/*
 * Skill slots: none is 0, and Skill01 to Skill03 are 1 to 3.
 */
using UnityEngine;

public enum SkillType
{
	none,Skill01,Skill02,Skill03

}
