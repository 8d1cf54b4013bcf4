/*
 * Equipment color grades with explicit values 1 to 6; 0 matches none.
 */
using UnityEngine;

public enum EquipColorType {
	White = 1,
	Green=2,
	Blue = 3,
	Pink = 4,
	Yellow = 5,
	Red = 6
}
