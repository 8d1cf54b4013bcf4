/*
 * Pet slots; None is 0, then PetSlot1 to PetSlot3 are 1 to 3.
 */
using UnityEngine;

public enum PetSlotType {
	None,PetSlot1,PetSlot2,PetSlot3
}
