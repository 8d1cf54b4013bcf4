using UnityEngine;

/// <summary>
/// Level music themes.
/// </summary>
public enum levelMusicType {
	Valley,Cave
}
