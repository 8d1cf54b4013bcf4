/*
 * Player animation names, from Attack at 0 to Victroy at 3.
 */
using UnityEngine;

public enum PlayerAniType
{
    Attack,Dead,Idle,Victroy
}
