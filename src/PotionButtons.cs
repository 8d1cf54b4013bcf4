/*
 * Shop button that buys one potion for coins: the count field is both the displayed price and the
 * number of coins charged. The purchase goes through only if the player has enough coins and the
 * stock is below the current potion capacity; otherwise a tip explains why.
 */
using UnityEngine;
using UnityEngine.UI;

public class PotionButtons : MonoBehaviour
{
    public PotionType type;
    public int count;
    public Text countText;

    void Awake()
    {
        countText.text = count.ToString();
    }

    public void ButtonClick()
    {
        if (PlayerData.MyCoins >= count)
        {
            // The stock cap is the player's potion capacity level, so upgrading capacity in
            // PotionShop raises it.
            if (PotionManager.GetPotionCount(type) < PlayerData.PotionMaximumLevel())
            {
                PlayerData.SaveCoins(0, count, GoldCost.UNKNOWN, null);
                // Called with (1, 0) here, while PotionButton calls it with (0, 1) when it
                // consumes a potion.
                PotionManager.SetPotionCount(type, 1, 0);
                // The refresh event updates every PotionCount label that is enabled.
                MenuManager.OnRefreshCount();
                AudioManager.OnAudioPlay("PotionActivate", 1f, 2f, false, 0f);
            }
            else
            {
                SmallTipsManager.OnShowSmallTip(SmallTipType.PotionCount);
            }
        }
        else
        {
            SmallTipsManager.OnShowNotEnoughGroup(ResourceType.Coins, true);
        }
    }
}
