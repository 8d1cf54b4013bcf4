/*
 * Belongs to one daily reward slot. Awake reads the slot's amount from the child Text and finds
 * the parent DailyRewardGroup. GetReward grants by _type and then ticks this slot through that
 * group.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardSetting : MonoBehaviour {

    public enum type {Coins, SkillStones, Keys, Gears }
    public type _type;
    public int rewardCount;
    public GameObject rewardGear;

    private DailyRewardGroup rewardGroup;

	void Awake () {
        Text value = GetComponentInChildren<Text>();
	    if(value)
        {
            // Skips the first character, so a label like x50 gives 50; any other non-digit left
            // over makes int.Parse throw.
            rewardCount = int.Parse(value.text.Substring(1));
        }
        rewardGroup = GetComponentInParent<DailyRewardGroup>();

	}

    public void GetReward()
    {
        // Gears grant nothing here, though the tick is still shown. Skill stones are diamonds.
        switch(_type)
        {
            case type.Coins:
                PlayerData.SaveCoins(rewardCount, 0, GoldCost.UNKNOWN, null);
                break;
            case type.SkillStones:
            case type.Keys:
                PlayerData.SaveDiamonds(rewardCount, 0, DiamondCost.UNKNOWN, null);
                break;
            case type.Gears:

                break;
        }
        rewardGroup.SpawnGetIcon(transform);
    }
}
