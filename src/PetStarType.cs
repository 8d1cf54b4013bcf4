/*
 * Pet star counts; None is 0, then PetStar1 to PetStar3 are 1 to 3.
 */
using UnityEngine;
using System.Collections
;
public enum PetStarType{
	None,PetStar1,PetStar2,PetStar3
}
