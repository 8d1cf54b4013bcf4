/*
 * Holds the coin reward range as a Vector2; Start is empty.
 */
using UnityEngine;

public class RewardCoins : MonoBehaviour {
    /// <summary>
    /// X-Min金币：600，X-Max金币：900
    /// Y-Min金币：1000，Y-Max金币：1500
    /// </summary>
    public Vector2 rewardCount;

    void Start()
    {
        
    }

}
