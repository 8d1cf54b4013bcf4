/*
 * Gift receive states with explicit values 0 to 3; CantReceive is the default.
 */
using UnityEngine;

public enum GiftStatus{
	CantReceive = 0,
	CanReceive = 1,
	HasReveice = 2,
	SpecialButton=3
}
