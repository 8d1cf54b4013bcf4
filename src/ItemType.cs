/*
 * Item kinds; None is -1 and the named kinds run from 0 to 6.
 */
using UnityEngine;

public enum ItemType{ 
	None = -1,
	Gold=0,
	Diamond =1,
	Money=2,
	Potions=3,
	GiftBag=4,
	Equip=5,
	Pet_Fragment = 6
};
