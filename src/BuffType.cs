/*
 * Buff kinds: none is 0, the default value, and shield is 1.
 */
using UnityEngine;

public enum BuffType
{
     none,shield
}
