/*
 * Delegate types: one returns a timestamp as an int, the other a bool.
 */
using UnityEngine;

public delegate int getCurrentTimeStamp ();

public delegate bool isCanGetCurrentTimeStamp ();
