/*
 * Equipment property kinds for display, numbered 0 for Danmage to 7 for Exp.
 */
using UnityEngine;

public enum EquipDisplayPropertyType {
	Danmage,
	HP,
	Crit,
	MagDanmage,
	Str,
	Agi,
	Mag,
	Exp
}
