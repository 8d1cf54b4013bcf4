/*
 * Task states; the values are not in declaration order, and HasReceive is 3.
 */
using UnityEngine;

public enum TaskStatus{
	CanReceive = 1,
	HasReceive = 3,
	CantReceive = 2
}
