/*
 * Manages marker objects placed on the stage map and the reward fly-out effect shown on clearing a
 * level. Spawned tips and boss-fire effects are recorded in levelTips, and all of them are
 * destroyed when MenuManager reports that the difficulty panel has closed. addReward grants each
 * gift item right away while starting its flight animation.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageManager : MonoBehaviour
{
    public GameObject activateTip;//sp当前关卡提示
    public GameObject bossFire;//boss关卡前的火焰效果

	public ChestRewardAnimation chestRewardAnimation;

    /// <summary>
    /// Holds every spawned marker so that Handle_difficulty can destroy them all together.
    /// </summary>
    public List<GameObject> levelTips;
  
    public void SpawnActivateTip(Vector3 targetPos)//增加提示
    {
        GameObject go = ObjectBuffer.InstantiateObject("ActivateTip", true);
        go.transform.localPosition = targetPos + new Vector3(0f, 0.2f, 0f);

        go.transform.localRotation = Quaternion.identity;
        // The offset position is assigned before reparenting under this stage object.
        go.transform.SetParent(transform);
        levelTips.Add(go);
    }

    /// <summary>
    /// Unlike the tip, the boss fire is not reparented, but it is still tracked for cleanup.
    /// </summary>
    public void SpawnBossFire(Vector3 targetPos)
    {
        GameObject go = ObjectBuffer.InstantiateObject("BossFire", true);
		go.transform.localPosition = targetPos;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one * 1f;
        levelTips.Add(go);
    }

	//通关时奖励道具飞行效果
	public void addReward(int giftId,Vector3 targetPos){
		List<ItemData> list =DataRead.getInstance().getGiftDataManager().getGiftList(giftId);
		int rewardLength = list.Count;
		for (int j = 0; j < rewardLength; j++) {
			// One animation copy is created for each gift item, all starting at the same point.
			GameObject go = Object.Instantiate(chestRewardAnimation.gameObject,targetPos,Quaternion.identity);
			go.transform.SetParent(transform);
			ChestRewardAnimation rewardAnimation = go.GetComponent<ChestRewardAnimation>();
			// Start times are staggered by half a second per item; the third item, for example,
			// starts after 1.0 seconds.
			rewardAnimation.animationPlay(list[j],targetPos,0.5f * j);
			// Each resource is credited when the animation starts, not when it finishes.
			DataRead.getInstance().AddResource(list[j].itemType,list[j].itemId,list[j].num);
		}
	}
	
    void OnEnable()
    {
        MenuManager._difficulty += Handle_difficulty;
    }

    void Handle_difficulty(bool isOpen)
    {
        if (!isOpen)
        {
            for (int i = 0; i < levelTips.Count; i++)
            {
                Destroy(levelTips[i]);
            }
            // Clearing after destroying stops the list from holding references to destroyed
            // objects.
            levelTips.Clear();
        }
    }

    void OnDisable()
    {
        MenuManager._difficulty -= Handle_difficulty;
    }
}
