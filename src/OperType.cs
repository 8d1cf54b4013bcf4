/*
 * Operation modes: dress is 0 and upgrade is 1. UIController sets these on InvertroyManager.
 */
using UnityEngine;

public enum OperType {
	dress,upgrade
}
