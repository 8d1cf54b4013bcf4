using UnityEngine;

/// <summary>
/// Hero class selector on the hero settings screen.
/// </summary>
public class PlayerClassSwitch : MonoBehaviour {
}
