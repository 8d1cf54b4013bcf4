/*
 * UI button kinds, from Pet at 0 to Tanxian at 3.
 */
using UnityEngine;

public enum UIButtonEnum
{
    Pet,Infinity,Xunbao,Tanxian
}
