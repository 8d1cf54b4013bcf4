/*
 * Help kinds, with Infinity at 0 and Xunbao at 1.
 */
using UnityEngine;

public enum HelpType {
	Infinity,Xunbao,
}
