/*
 * Playable classes, with none at 0, so an unset field reads as none.
 */
using UnityEngine;

public enum Characters {
	none,Warrior,Archer,Mage,Assassin
}
