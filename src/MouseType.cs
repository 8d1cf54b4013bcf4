/*
 * Mouse button states: mouseDown is 0 and mouseUp is 1.
 */
using UnityEngine;

public enum MouseType
{
  mouseDown,mouseUp
}
