using UnityEngine;

/// <summary>
/// A worn-equipment slot on the hero panel (the tutorial hand points at the strengthen slot).
/// </summary>
public class PlayerEquipSlot : MonoBehaviour {
}
