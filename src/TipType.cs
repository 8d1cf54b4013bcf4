/*
 * Tip kinds with explicit values; None is 0, then Str, Agi and Mag are 1 to 3.
 */
using UnityEngine;

public enum TipType{
	
	None = 0, Str = 1, Agi = 2, Mag = 3
}
