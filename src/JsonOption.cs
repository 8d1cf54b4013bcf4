/*
 * JSON option kinds numbered 0 to 2, visible only inside this assembly.
 */
using UnityEngine;

internal enum JsonOption {
	Simple,
	Embedded,
	Container
}
