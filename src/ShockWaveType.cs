/*
 * Shock wave kinds, with a single member at 0.
 */
using UnityEngine;

public enum ShockWaveType
{
	ShockWave_Enemy
}
