/*
 * Runs the chest draw screen: it takes payment or a free open, plays the box animation, rolls
 * rewards, grants them and displays them. singleButton and tenButton charge coins or diamonds,
 * swap openPanel for the matching result view and call beginOpen on a ChestBoxAni. A single draw
 * may instead use up a free open through the time and count keys that ChestGroup reads.
 * showOnceResult and showTenResult, which are public and not called here, roll rewards with
 * openChest, fill the slots, grant each reward through DataRead.AddResource and rewire the again
 * button. openChest turns a number from 0 to 100 into a quality level, then takes chest data of
 * that level and a count from its range.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

/// <summary>
/// One rolled reward: the item or pet id, how many, and its kind, which decides both the icon
/// lookup and how AddResource stores it.
/// </summary>
public class ChestAwardInfo {
	
	public int awardId;
	public int count;
	public ItemType type;

}

public class ChestManager : MonoBehaviour {

	public GameObject openPanel;
	public GameObject onceResult;
	public GameObject tenResult;
	
	public ChestBoxAni onceBoxAni;
	public ChestBoxAni tenBoxAni;
	
	public GameObject onceResultItem;
	
	/// <summary>
	/// Ten-draw slots, hidden while the box opens and shown when results arrive; showTenResult
	/// still finds slot parts by the names Item1 to Item10.
	/// </summary>
	public List<GameObject> tenResultItemList;

    private PetTip petTip;

    /// <summary>
    /// The ten-draw price is below ten single draws: 9000 against 10000 coins, 980 against 1200
    /// diamonds.
    /// </summary>
    private int goldOneCost = 1000;
    private int goldTenCost = 9000;
    private int diamondOneCost = 120;
    private int diamondTenCost = 980;

    private int goldFreeCount = 3;
    private int goldOpenCDTime = 600;
    private int diamondOpenCDTime = 79200;

    // One generator for all draws: clock-seeded ones made in the same tick repeat their values.
    private static System.Random random = new System.Random();

	// Use this for initialization
	void Start () {
        // The pet tip is found by scene path. When it exists, its hand tween is stopped and the
        // hand is hidden while this screen is open; close shows it again.
        GameObject go = GameObject.Find("SmallTipCamera(Clone)/Canvas/Tips/Home/PetTip");
        if (go != null)
        {
            petTip = go.transform.GetComponent<PetTip>();
        }
        if (petTip)
        {
            HelpManager.TipMoveKill(petTip.hand1.transform);
            petTip.hand1.SetActive(false);
        }
	}

    void OnEnable()
    {

    }

    void OnDisable()
    {

    }

    public void close()
    {
        if (petTip)
        {
            petTip.ShowHand(true);
        }
        // Closing destroys the whole screen object rather than deactivating it.
        Destroy(gameObject);
    }

	/**
	 * 单次按钮，一次
	 */
	public void singleButton(bool isGold){
        onceResult.SetActive(false);
        onceResultItem.SetActive(false);

        // The GoldGroup ChestGroup decides the free state for both currencies, since checkFree
        // takes the chest kind as a parameter.
        ChestGroup goldGroup = openPanel.transform.FindChild("GoldGroup").GetComponent<ChestGroup>();

        //消耗钻石
        int cost = isGold ? goldOneCost : diamondOneCost;

        // Paid path: a shortfall opens the not-enough popup and returns before any view changes,
        // so nothing animates or rolls.
        if (!goldGroup.checkFree(isGold))
        {
            if (isGold)
            {
                if (PlayerData.MyCoins >= cost)
                {
                    PlayerData.SaveCoins(0, cost, GoldCost.OpenChest, "choujiang");
                }
                else
                {
                    SmallTipsManager.OnShowNotEnoughGroup(ResourceType.Coins, true);
                    return;
                }
            }
            else
            {
                if (PlayerData.MyDiamonds >= cost)
                {
                    PlayerData.SaveDiamonds(0, cost, DiamondCost.OpenChest, "choujiang");
                }
                else
                {
                    SmallTipsManager.OnShowNotEnoughGroup(ResourceType.Diamonds, true);
                    return;
                }
            }
        }
        else
        {
            // Free path: saving now as the last open time restarts the cooldown that
            // ChestGroup.checkFree measures. Gold also spends one free open, so a count of 3 is
            // saved as 2.
            int nowTime = DataRead.getInstance().getOtherDataManager().timeData.getTimeStamp();
            DateTime nowDateTime = SlashTools.UnixTimeStampToDateTime(nowTime);
            int goldFreeCount = TactilePlayerData.GetInt("chestFreeCount", 3);
            if (isGold)
            {

                TactilePlayerData.SetString("goldChestTime", nowDateTime.ToString("yyyy-MM-dd HH:mm:ss"));
                TactilePlayerData.SetInt("chestFreeCount", (goldFreeCount - 1));

            }
            else
            {
                TactilePlayerData.SetString("diamondChestTime", nowDateTime.ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }
		openPanel.SetActive(false);
		onceResult.SetActive(true);
		tenResult.SetActive(false);
		
		onceResult.transform.FindChild("gold").gameObject.SetActive(isGold);
		onceResult.transform.FindChild("diamond").gameObject.SetActive(!isGold);
		onceResult.transform.FindChild("bg").FindChild("Text").gameObject.GetComponent<Text>().text = "" + cost;
		
		onceBoxAni.isGold = isGold;
		// Only starts the box animation; the reward is rolled and granted when showOnceResult
		// runs.
		onceBoxAni.beginOpen();

	}

	/**
	 * 单出出结果，动态调用
	 */
	public void showOnceResult(bool isGold){
        int cost = isGold ? goldOneCost : diamondOneCost;
		onceResultItem.SetActive(true);

		Image equipIcon = onceResult.transform.FindChild("Item1").transform.FindChild("equipIcon").GetComponent<Image>();
		Text number = onceResult.transform.FindChild("Item1").transform.FindChild("number").GetComponent<Text>();
		GameObject fragment = onceResult.transform.FindChild("Item1").transform.FindChild("fragment").gameObject;
		
		List<ChestAwardInfo> infoList = openChest(true, isGold);		
		// Only Equip and Pet_Fragment rewards set an icon. For other kinds, the icon and fragment
		// marker keep their previous state, while the count is still shown and the reward still
		// granted.
		if(infoList[0].type == ItemType.Equip){
			EquipData equipData = DataRead.getInstance().getEquipDataManager().getEquipDataById(infoList[0].awardId);		
			SlashTools.SetSprite(equipIcon, equipData.model);
			// The fragment marker shows for Fragment-type equipment and for every pet fragment.
			if(equipData.equipType == EquipType.Fragment){
				fragment.SetActive(true);
			}else{
				fragment.SetActive(false);
			}
		}else if(infoList[0].type == ItemType.Pet_Fragment){
			PetData petData = DataRead.getInstance().getPetManager().getPetData(infoList[0].awardId);
			SlashTools.SetSprite(equipIcon, petData.head);
			fragment.SetActive(true);
		}
		number.text = "" + infoList[0].count;
        //once again 按钮添加跳转对应开始按钮
        Button onceAgain = onceResult.transform.FindChild("onceAgain").GetComponent<Button>();
        onceAgain.onClick.RemoveAllListeners();
        // Old listeners are cleared first so handlers do not pile up across draws; again goes back
        // through singleButton, which pays or uses a free open as before.
        onceAgain.onClick.AddListener(() => singleButton(isGold));

        DataRead.getInstance().AddResource(infoList[0].type, infoList[0].awardId, infoList[0].count);
	}

	/**
	 * 十次抽奖，一次
	 */
	public void tenButton(bool isGold){
        tenResult.SetActive(false);

        int cost = isGold ? goldTenCost : diamondTenCost;

        // Slots are hidden before the payment check so old results never show during the new
        // animation.
        closeItemInfo(false);
        // Ten draws are always paid; no free-open check applies.
        if (isGold)
        {
            if (PlayerData.MyCoins >= cost)
            {
                PlayerData.SaveCoins(0, cost, GoldCost.OpenChest, "choujiang");
            }
            else
            {
                SmallTipsManager.OnShowNotEnoughGroup(ResourceType.Coins, true);
                return;
            }
        }
        else
        {
            if (PlayerData.MyDiamonds >= cost)
            {
                PlayerData.SaveDiamonds(0, cost, DiamondCost.OpenChest, "choujiang");
            }
            else
            {
                SmallTipsManager.OnShowNotEnoughGroup(ResourceType.Diamonds, true);
                return;
            }
        }

		openPanel.SetActive(false);
		onceResult.SetActive(false);
		tenResult.SetActive(true);
		
		tenBoxAni.isGold = isGold;
		tenBoxAni.beginOpen();
	}

	private void closeItemInfo(bool isShow){
		for(int i=0; i<tenResultItemList.Count; i++){
			tenResultItemList[i].SetActive(isShow);
		}
	}

	/**
	 * 十次抽奖结果，动态调用
	 */
	public void showTenResult(bool isGold){

        int cost = isGold ? goldTenCost : diamondTenCost;

		closeItemInfo(true);
		
		List<ChestAwardInfo> infoList = openChest(false, isGold);		

		for(int i=0; i<infoList.Count; i++){
			// Reward i fills slot Item(i+1), so the ten-draw view needs as many named slots as
			// openChest returns rewards.
			Image equipIcon = tenResult.transform.FindChild("Item" + (i+1)).transform.FindChild("equipIcon").GetComponent<Image>();
			Text number = tenResult.transform.FindChild("Item" + (i+1)).transform.FindChild("number").GetComponent<Text>();
			GameObject fragment = tenResult.transform.FindChild("Item" + (i+1)).transform.FindChild("fragment").gameObject;
			if(infoList[i].type == ItemType.Equip){
				EquipData equipData = DataRead.getInstance().getEquipDataManager().getEquipDataById(infoList[i].awardId);			
				SlashTools.SetSprite(equipIcon, equipData.model);
				if(equipData.equipType == EquipType.Fragment){
					fragment.SetActive(true);
				}else{
					fragment.SetActive(false);
				}
			}else if(infoList[i].type == ItemType.Pet_Fragment){
				PetData petData = DataRead.getInstance().getPetManager().getPetData(infoList[i].awardId);
			    SlashTools.SetSprite(equipIcon, petData.head);
                fragment.SetActive(true);
			}

			number.text = "" + infoList[i].count;
			DataRead.getInstance().AddResource(infoList[i].type, infoList[i].awardId, infoList[i].count);

		}
		// The again button shows the ten-draw currency and price and goes back through tenButton.
		tenResult.transform.FindChild("onceAgain").FindChild("gold").gameObject.SetActive(isGold);
		tenResult.transform.FindChild("onceAgain").FindChild("diamond").gameObject.SetActive(!isGold);
		tenResult.transform.FindChild("onceAgain").FindChild("value").FindChild("Text").gameObject.GetComponent<Text>().text = "" + cost;

        Button onceAgain = tenResult.transform.FindChild("onceAgain").GetComponent<Button>();
        onceAgain.onClick.RemoveAllListeners();
        onceAgain.onClick.AddListener(() => tenButton(isGold));
	}

	public void showOpenPanel(){
		openPanel.SetActive(true);
		onceResult.SetActive(false);
		tenResult.SetActive(false);
	}

	/**
	 * 抽奖逻辑，计算给玩家的装备
	 */ 
	private List<ChestAwardInfo> openChest(bool isOnce, bool isGold){
		List<ChestAwardInfo> infoList = new List<ChestAwardInfo>();		
		if(isOnce){
			int chestLevel = 0;
			System.Random rand = random;
			// Next(0, 101) yields 0 to 100 inclusive, the range the level thresholds are written
			// for.
			int ran = rand.Next(0, 101);
			chestLevel = getTheChestItemLevel(ran, isOnce, isGold);

			ChestData cd = DataRead.getInstance().getChestDataManager().getRanChestData(chestLevel);
			ChestAwardInfo info = new ChestAwardInfo();
			info.awardId = cd.chestItemID;
			info.count = getCount(isOnce, isGold, cd);
			info.type = cd.chestItemType;
			infoList.Add(info);
		}else{
			// Ten distinct numbers set the levels. One random index, ran, is then overwritten with
			// getChestData(isGold), so every ten-draw holds exactly one entry chosen that way.
			int[] randList = getTheRandomList();
			System.Random rand = random;
			int ran = rand.Next(0, randList.Length);			
			for(int i=0; i<randList.Length; i++){
				int chestLevel = getTheChestItemLevel(randList[i], isOnce, isGold);		
				ChestData cd = DataRead.getInstance().getChestDataManager().getRanChestData(chestLevel);
				if(i == ran){
					cd = DataRead.getInstance().getChestDataManager().getChestData(isGold);
				}
				ChestAwardInfo info = new ChestAwardInfo();
				info.awardId = cd.chestItemID;
				info.count = getCount(isOnce, isGold, cd);
				info.type = cd.chestItemType;
				infoList.Add(info);
			}
		}		
		return infoList;
	}

	/**
	 * 获取十次抽奖的随机结果
	 */ 
	private int[] getTheRandomList(){
		// Draws from a pool of 0 to 100 without replacement: the picked value is copied out, the
		// last live value moves into its place, and the pool shrinks, so all ten values differ.
		int[] randNumber = new int[101];
		for(int i=0; i<randNumber.Length; i++){
			randNumber[i] = i;
		}
		System.Random rand = random;
		int[] newRand = new int[10];
		int liveCount = 101;
		for(int i=0; i<10; i++){
			int now = rand.Next(1, liveCount - 1);
			newRand[i] = randNumber[now];
			randNumber[now] = randNumber[liveCount - 1];
			liveCount--;
		}
		return newRand;
	}

	/**
	 * 获取数量
	 */
	private int getCount(bool isOnce, bool isGold, ChestData cd){
		// This starting range is always replaced by one of the four branches below.
		string[] countRange = new string[] {"1", "2"};
		if(isGold && isOnce){
			countRange = cd.goldOnce;
		}else if(isGold && !isOnce){
			countRange = cd.goldTen;
		}else if(!isGold && isOnce){
			countRange = cd.diamondOnce;
		}else{
			countRange = cd.diamondTen;
		}
		System.Random rand = random;
		// Ranges hold min and max as strings, both inclusive; the +1 makes max reachable, so a
		// range of 2 and 5 yields 2 to 5.
		int min = int.Parse(countRange[0]);
		int max = int.Parse(countRange[1]) + 1;
		return rand.Next(min, max);
	}

	/**
	 * 根据随机数字得到物品对应的品级
	 */
	private int getTheChestItemLevel(int ran, bool isOnce, bool isGold){
		// Gold single: 0 to 60 gives level 1 (61 of 101 values), 61 to 95 gives level 2, and 96 to
		// 100 gives level 3.
		if(isGold && isOnce){
			if(ran <= 60){
				return 1;
			}else if(ran <= 95){
				return 2;
			}else{
				return 3;
			}
		}else if(isGold && !isOnce){
			if(ran <= 50){
				return 1;
			}else if(ran <= 91){
				return 2;
			}else{
				return 3;
			}
		}else if(!isGold && isOnce){
			if(ran <= 40){
				return 2;
			}else if(ran <= 75){
				return 3;
			}else if(ran <= 98){
				return 4;
            }

            return 5;
		}else{
			if(ran <= 35){
				return 2;
			}else if(ran <= 70){
				return 3;
			}else if(ran <= 98){
				return 4;
			}else{
				return 5;
			}
		}
	}
}
