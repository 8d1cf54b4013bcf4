using UnityEngine;

/// <summary>
/// Small hero-info panel on the hero settings screen.
/// </summary>
public class PlayerSmallInfoSwitch : MonoBehaviour {
}
