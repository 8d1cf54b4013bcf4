/*
 * Pet color grades, from White at 0 to Red at 5.
 */
using UnityEngine;

public enum PetColorType{
	White,
	Green,
	Blue,
	Violet,
	Orange,
	Red

}
