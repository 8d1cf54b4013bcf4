/*
 * Keeps one static combat power per character class and sums them as the team's power.
 * SetCombatPower stores one class's value, reports the new total to MyGameCenter and raises
 * _refreshCombatPower, which panels such as CombatGroup use to redraw.
 */
using UnityEngine;

public class CombatPowerManager : MonoBehaviour
{
    public delegate void RefreshCombatPower();
    public static event RefreshCombatPower _refreshCombatPower;
    public static void OnRefreshCombatPower()
    {
        if (_refreshCombatPower != null)
            _refreshCombatPower();
    }

    //Combat Power per Character
    static int warriorPower = 0;
    static int archerPower = 0;
    static int magePower = 0;
    static int assassinPower = 0;

    public static int GetCombatPower()
    {
        return warriorPower + archerPower + magePower + assassinPower;
    }

    public static void SetCombatPower(Characters _character, int power)
    {
        // A character outside these four cases stores nothing, yet the total is still reported and
        // the event is still raised.
        switch (_character)
        {
            case Characters.Warrior:
                warriorPower = power;
                break;
            case Characters.Archer:
                archerPower = power;
                break;
            case Characters.Mage:
                magePower = power;
                break;
            case Characters.Assassin:
                assassinPower = power;
                break;
        }

        long realPower = GetCombatPower();
        MyGameCenter.ReportFightingCapacity(realPower);
        OnRefreshCombatPower();
    }
}
