/*
 * Gift identifiers with explicit values 1 to 5; 0 matches no member.
 */
using UnityEngine;

public enum GiftId{
	Login = 1,
	NewPlayer=2,
	FirstRecharge = 3,
	MonthCard = 4,
	TotalRecharge = 5
}
