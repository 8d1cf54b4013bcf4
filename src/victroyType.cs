using UnityEngine;

/// <summary>
/// Step of the victory sequence; none is the level being won, which starts the victory screen.
/// </summary>
public enum victroyType {
	none,autoPickItem,moveToPos,exp
}
