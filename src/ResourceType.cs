/*
 * Resource kinds; None is 3, so the default value 0 is Coins.
 */
using UnityEngine;

public enum ResourceType
{
	Coins, SkillStone, Diamonds, None
}
