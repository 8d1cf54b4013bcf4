using UnityEngine;

/// <summary>
/// Action taken after a victory; none means nothing happens.
/// </summary>
public enum victroyType {
	none,autoPickItem,moveToPos,exp
}
