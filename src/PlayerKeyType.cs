/*
 * Player stat keys, numbered from lv at 0 to spPoint at 6.
 */
using UnityEngine;

public enum PlayerKeyType
{
	//玩家的key
	lv,exp,str,agi,mag,sta,spPoint
}
