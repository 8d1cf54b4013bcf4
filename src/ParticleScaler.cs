using UnityEngine;

/// <summary>
/// Placement of a weapon effect on the hero's WeaponPos: local position and Euler rotation.
/// </summary>
public class ParticleScaler : MonoBehaviour {
	public Vector3 position;
	public Vector3 rotation;
}
