/*
 * Payment results; Successful is 0 and so the default value.
 */
using UnityEngine;

public enum PayStatus{
	Successful,Fail
}
