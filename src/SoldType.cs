/*
 * Sale states: None is -1, beingSold is 0 and isSold is 1.
 */
using UnityEngine;

public enum SoldType {
	None = -1,
	beingSold=0,
	isSold=1
}
