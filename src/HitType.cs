/*
 * Hit kinds: attack is 0, the default value, and heal is 1.
 */
using UnityEngine;

public enum HitType
{
	attack,
	heal
}
