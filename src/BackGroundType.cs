/*
 * Scene backgrounds, numbered 0 for Valley01 to 6 for Arena.
 */
using UnityEngine;

public enum BackGroundType {
	Valley01,
	Valley02,
	Forest01,
	Bridge,
	Cave01,
	Cave02,
	Arena
}
