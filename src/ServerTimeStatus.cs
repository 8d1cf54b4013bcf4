/*
 * Server time fetch result; UIController records FAIL when the device is offline.
 */
using UnityEngine;

public enum ServerTimeStatus{
	SUCCESS,
	FAIL
}
