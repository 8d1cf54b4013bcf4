/*
 * Equipment categories; none is -1 and the named kinds run from 0 to 6.
 */
using UnityEngine;

public enum EquipType{
	none = -1,
	Weapon = 0,
	Hat = 1,
	Body =2,
	Shield =3,
	Ring =4,
	Strengthen = 5,
	Fragment = 6
}
