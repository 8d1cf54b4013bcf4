/*
 * Shows the player's coin and diamond totals in whichever text fields are set. The totals are
 * written once in Awake and again every 2 seconds from Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountSwitch : MonoBehaviour
{
    public enum type
    {
        coin,
        key,
        skillStone,
        ap,
    }
    public Text coin;
    public Text diamond;

    private float intervalTime;

    void Awake()
    {
        Switch();
    }

    void Update()
    {
        // The totals are polled, so a change can take up to 2 seconds to appear.
        intervalTime += Time.deltaTime;
        if (intervalTime >= 2)
        {
            intervalTime = 0;
            Switch();
        }
    }

    void Switch()
    {
        if (coin)
            coin.text = PlayerData.MyCoins.ToString("0");
        if (diamond)
            diamond.text = PlayerData.MyDiamonds.ToString("0");
    }

    
}
