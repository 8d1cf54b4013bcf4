using UnityEngine;

/// <summary>
/// Marks a hero or enemy prefab whose localized texts the info panels show; passed along with the
/// info events.
/// </summary>
public class CharacterLocalization : MonoBehaviour {
}
