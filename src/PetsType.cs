/*
 * Pet kinds; None is 0 and the named pets run from 1 to 10.
 */
using UnityEngine;

public enum PetsType{
	None,
	FaerieDragon,
	FaerieDragon2,
	WolfBabe,
	SlimeBabe,
	IceSpider,
	CoinChest,
	WaterPet,
	Totem_Lightning,
	SlimPet,
	OrcArcherPet

}
