using UnityEngine;

/// <summary>
/// Potion stock and potion screens. The counts per PotionType are saved; the events open the potion
/// shop and the potion cap upgrade. The instance in the battle scene counts the potion uses left in
/// the battle.
/// </summary>
public class PotionManager : MonoBehaviour
{
    public delegate void OpenPotionShop(bool open);
    public static event OpenPotionShop _openPotionShop;
    public static void OnOpenPotionShop(bool open)
    {
        if (_openPotionShop != null)
        {
            _openPotionShop(open);
        }
    }

    public delegate void OpenPotionUpgrade(bool isOpen);
    public static event OpenPotionUpgrade _openPotionUpgrade;
    public static void OnOpenPotionUpgrade(bool isOpen)
    {
        if (_openPotionUpgrade != null)
        {
            _openPotionUpgrade(isOpen);
        }
    }

    public static int GetPotionCount(PotionType _type)
    {
        return TactilePlayerData.GetInt(CountKey(_type), 0);
    }

    /// <summary>
    /// Adds add and removes sub, for example (type, 0, 1) uses one potion; the count never goes
    /// below 0.
    /// </summary>
    public static void SetPotionCount(PotionType _type, int add, int sub)
    {
        TactilePlayerData.SetInt(CountKey(_type), Mathf.Max(0, GetPotionCount(_type) + add - sub));
    }

    static string CountKey(PotionType _type)
    {
        return "PotionCount" + _type.ToString();
    }

    // Potions that may be used in one battle.
    const int potionTimes = 3;
    public int curPotionTime = potionTimes;

    public void usePotion()
    {
        curPotionTime--;
    }
}
