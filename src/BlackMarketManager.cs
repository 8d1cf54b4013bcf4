/*
 * Runs a six-slot rotating shop. A slot list is rolled from shop data and saved as a string under
 * "blackMarketData", with the next refresh time under "blackMarketFlushTime". That saved string is
 * reloaded until the refresh time passes. Every time the panel is enabled, initPanel takes the
 * saved or a freshly rolled list and fills the ItemContent slots with name, icon, count, price and
 * sold state. Buying charges diamonds or gold, grants the item, marks the slot sold, saves the
 * list and redraws the panel, so a sold slot stays sold until the next refresh at 9:00, 13:00,
 * 18:00 or 21:00.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI references for one shop slot, filled by initPanel; itemContent[i] shows entry bmi[i].
/// </summary>
[Serializable]
public class ItemContent 
{
    public Text itemName;
    public Image equipIcon;
    /// <summary>
    /// Marker shown for equipment fragments and pet fragments, hidden for whole equipment and
    /// potions.
    /// </summary>
    public GameObject isFragment;
    public Text count;
    public Image valueType;
    public Text value;
    /// <summary>
    /// Overlay shown when the slot's entry is marked isSold.
    /// </summary>
    public GameObject isSold;
}
/// <summary>
/// One shop entry as kept in memory and in the saved string: item ID, sold state and item type,
/// with the enums stored as their integer values.
/// </summary>
public class BlackMarketItem 
{
    public int itemID;
    public SoldType soldType;
    public ItemType type;
}

public class BlackMarketManager : MonoBehaviour
{
    /// <summary>
    /// initPanel reads bmi[i] for every slot here, so the slot count is bounded by the six rolled
    /// entries.
    /// </summary>
    public ItemContent[] itemContent;
    public Text flushInfo;//刷新时间
    public BlackMarketItemDisplayer bmid;
    
    /// <summary>
    /// Current slot list, replaced on every initPanel call and indexed by the button index passed
    /// to showItemInfo and buyItem.
    /// </summary>
    BlackMarketItem[] bmi;
    StartLevel1 hand;//新手引导.

    void Start()
    {
        GameObject tempHand = GameObject.Find("SmallTipCamera(Clone)/Canvas/Tips/Home/StartLevel0");
        // The tutorial hand is looked up only at target level 6 with the tutorial active, and it
        // is closed as soon as the shop opens.
        if (tempHand != null && Manager.TargetLevel == 6 && !SlashTools.cancelTutorial)
        {
            hand = tempHand.GetComponent<StartLevel1>();
        }
        if (hand != null)
        {
            hand.closeHand();
        }
    }

    void OnEnable()
    {
        // Runs on every enable, so reopening the panel also checks whether the refresh time has
        // passed.
        initPanel();
    }
    void OnDisable() 
    {
        
    }
    public void close()
    {
        // Closing destroys the whole panel object rather than hiding it.
        Destroy(this.gameObject);
    }

    private void initPanel()
    {
        string temp=TactilePlayerData.GetString("blackMarketData", string.Empty);
        // A new list is rolled when nothing is saved yet or the stored refresh time has passed;
        // otherwise the saved list is parsed, which keeps its sold flags.
        if (temp == string.Empty||checkFlush())
        {
            bmi = getBlackMarketItems();
        }
        else
        {
            bmi = stringToblackMarketItems(temp);
        }

        for (int i = 0; i < itemContent.Length; i++)
        {
            // Price and count come from the shop data record for the entry's item ID, while name
            // and icon come from the matching equipment, pet or potion table.
            BlackMarketData bmd = DataRead.getInstance().getBlackMarketDataManager().getRanBlackMarketDataById(bmi[i].itemID);
            if (bmi[i].type==ItemType.Equip)
            {
                EquipData exordinaryEquip = DataRead.getInstance().getEquipDataManager().getEquipDataById(bmi[i].itemID);
                itemContent[i].itemName.text = exordinaryEquip.name;
                itemContent[i].equipIcon.SetSprite(exordinaryEquip.model);
                if (exordinaryEquip.equipType==EquipType.Fragment)
                {
                    itemContent[i].isFragment.SetActive(true);
                }
                else
                {
                    itemContent[i].isFragment.SetActive(false);
                }
            }
            else if (bmi[i].type == ItemType.Pet_Fragment) 
            {
                PetData pet = DataRead.getInstance().getPetManager().getPetData(bmi[i].itemID);
                itemContent[i].itemName.text = pet.name;
                itemContent[i].equipIcon.SetSprite(pet.head);
                itemContent[i].isFragment.SetActive(true);
            }
            else if (bmi[i].type == ItemType.Potions)
            {
                PotionsData potions = DataRead.getInstance().getPotionsDataManager().getPotionsData(bmi[i].itemID);
                itemContent[i].itemName.text = potions.name;
                itemContent[i].equipIcon.SetSprite(ItemData.getUIImageName(ItemType.Potions,potions.id,0));
                itemContent[i].isFragment.SetActive(false);
            }
            
            
            itemContent[i].count.text = string.Empty + bmd.count;
            itemContent[i].valueType.SetSprite(ItemData.getImageName(bmd.valueType, 0));
            itemContent[i].value.text = string.Empty + bmd.value;
            if (bmi[i].soldType==SoldType.isSold)
            {
                itemContent[i].isSold.SetActive(true);
            }
            else
            {
                itemContent[i].isSold.SetActive(false);
            }
        }
        // Only the hour of the saved refresh time is shown, e.g. a stored 13:00 refresh reads
        // "13:00"; the fallback string is used when nothing is saved.
        flushInfo.text = "下次刷新时间 " + DateTime.Parse(TactilePlayerData.GetString("blackMarketFlushTime", "1970-11-11 11:11:11")).Hour+":00";
    }
    /// <summary>
    /// Serialises entries as itemID-soldType-type joined by commas, e.g. ID 101 with sold value 1
    /// and type value 3, then ID 205 with 0 and 2, gives "101-1-3,205-0-2"; an empty array gives an
    /// empty string.
    /// </summary>
    string blackMarketItemsToString(BlackMarketItem[] bmis) 
    {
        if (bmis.Length==0)
        {
            return string.Empty;
        }
        string temp = string.Empty;
        for (int i = 0; i < bmis.Length; i++)
        {
            int soldType = (int)bmis[i].soldType;
            int type = (int)bmis[i].type;
            temp = temp + bmis[i].itemID + "-" + soldType + "-" + type;
            if (i<bmis.Length-1)//不是最后一个
            {
                temp = temp + ",";
            }
        }
        return temp;
    }
    /// <summary>
    /// Reverses blackMarketItemsToString: splits on commas, then each entry on dashes into ID, sold
    /// state and type; int.Parse throws if a field is not a number.
    /// </summary>
    BlackMarketItem[] stringToblackMarketItems(string str) 
    {
        string[] entries = str.Split(',');
        BlackMarketItem[] bmis = new BlackMarketItem[entries.Length];
        for (int i = 0; i < entries.Length; i++)
        {
            string[] fields = entries[i].Split('-');
            BlackMarketItem bmi = new BlackMarketItem();
            bmi.itemID = int.Parse(fields[0]);
            bmi.soldType = (SoldType)Enum.ToObject(typeof(SoldType), int.Parse(fields[1]));
            bmi.type = (ItemType)Enum.ToObject(typeof(ItemType), int.Parse(fields[2]));
            bmis[i] = bmi;
        }
        return bmis;
    }
    /// <summary>
    /// Rolls six new entries from getRanBlackMarketDataByKey with keys 1 to 6, each starting as
    /// beingSold.
    /// </summary>
    BlackMarketItem[] getBlackMarketItems() 
    {
        BlackMarketItem[] bmis = new BlackMarketItem[6];
        for (int i = 0; i < 6; i++)
        {
            BlackMarketData bmd = DataRead.getInstance().getBlackMarketDataManager().getRanBlackMarketDataByKey(i + 1);
            BlackMarketItem bmi = new BlackMarketItem();
            bmi.itemID = bmd.itemID;
            bmi.soldType = SoldType.beingSold;
            bmi.type = bmd.itemType;
            bmis[i] = bmi;
        }

        // The next refresh slot is computed from the timestamp held in the time data.
        int timestamp = DataRead.getInstance().getOtherDataManager().timeData.getTimeStamp();
        DateTime time = SlashTools.UnixTimeStampToDateTime(timestamp);

        // The rolled list and its expiry are stored together before the panel draws them.
        TactilePlayerData.SetString("blackMarketData", blackMarketItemsToString(bmis));
        TactilePlayerData.SetString("blackMarketFlushTime", getNextFlushTime(time).ToString("yyyy-MM-dd HH:mm:ss"));
        return bmis;
    }
    /// <summary>
    /// True when the current time is strictly after the stored refresh time; with nothing stored,
    /// the fallback string parses to a time long past, so a refresh is due.
    /// </summary>
    bool checkFlush() 
    {
        int timestamp = DataRead.getInstance().getOtherDataManager().timeData.getTimeStamp();
        DateTime time = SlashTools.UnixTimeStampToDateTime(timestamp);

        DateTime flushTime = DateTime.Parse(TactilePlayerData.GetString("blackMarketFlushTime", "1970-11-11 11:11:11"));

        if (time>flushTime)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Returns the next of the 9:00, 13:00, 18:00 and 21:00 slots: 8:59 gives 9:00 the same day,
    /// 9:00 or 10:30 gives 13:00, and 21:15 gives 9:00 the next day.
    /// </summary>
    DateTime getNextFlushTime(DateTime time) 
    {
        DateTime date;
        if (time.Hour<9)
        {
            date = DateTime.Parse(string.Empty + time.Year + "-" + time.Month + "-" + time.Day + " " + "09:00:00");
        }
        else if (time.Hour<13)
        {
            date = DateTime.Parse(string.Empty + time.Year + "-" + time.Month + "-" + time.Day + " " + "13:00:00");
        }
        else if (time.Hour < 18)
        {
            date = DateTime.Parse(string.Empty + time.Year + "-" + time.Month + "-" + time.Day + " " + "18:00:00");
        }
        else if (time.Hour < 21)
        {
            date = DateTime.Parse(string.Empty + time.Year + "-" + time.Month + "-" + time.Day + " " + "21:00:00");
        }
        else 
        {
            // AddDays(1) carries over month and year ends, so 22:00 on the last day of a month
            // rolls to 9:00 on the first of the next.
            date = DateTime.Parse(string.Empty + time.AddDays(1).Year + "-" + time.AddDays(1).Month + "-" + time.AddDays(1).Day + " " + "09:00:00");
        }
        return date;
    }

    /// <summary>
    /// Opens the detail popup only for unsold equipment and potion entries; equipment is shown
    /// through a MyEquip built from its model.
    /// </summary>
    public void showItemInfo(int index)
    {
        if (bmi[index].soldType==SoldType.isSold)
        {
            return;
        }
        if (bmi[index].type == ItemType.Equip)
        {
            bmid.gameObject.SetActive(true);
            Equips equips =DataRead.getInstance().getEquipDataManager().getEquipDataById(bmi[index].itemID).getEquips();
            MyEquip me = MyEquip.getTestMyEquip(equips.model);
            bmid.Display(me, index);
        }
        else if (bmi[index].type == ItemType.Potions)
        {
            bmid.gameObject.SetActive(true);
            bmid.PotionsDisplay(bmi[index].itemID, index);
        }
    }
    public void closeItemInfo() 
    {
        bmid.gameObject.SetActive(false);
    }
    /// <summary>
    /// Leaves early unless the list holds exactly six entries and the chosen slot is unsold.
    /// </summary>
    public void buyItem(int index)
    {
        if (bmi == null || bmi.Length != 6) { return; }
        if (bmi[index].soldType == SoldType.isSold) { return; }

        BlackMarketData bmd = DataRead.getInstance().getBlackMarketDataManager().getRanBlackMarketDataById(bmi[index].itemID);
       

        // When the balance is short, the not-enough tip for that currency is shown and the
        // purchase stops before anything is charged or granted.
        if (bmd.valueType == ItemType.Diamond)
        {
            int diamond = PlayerData.MyDiamonds;
            if (diamond>=bmd.value)
            {
                PlayerData.SaveDiamonds(0,bmd.value,DiamondCost.BlackMarket,"heishi");
            }
            else
            {
                SmallTipsManager.OnShowNotEnoughGroup(ResourceType.Diamonds,true);
                return;
            }
        }
        else if (bmd.valueType == ItemType.Gold)
        {
            int coins = PlayerData.MyCoins;
            if (coins >= bmd.value)
            {
                PlayerData.SaveCoins(0, bmd.value, GoldCost.BlackMarket, "heishi");
            }
            else
            {
                SmallTipsManager.OnShowNotEnoughGroup(ResourceType.Coins, true);
                return;
            }
        }

        //添加物品
        DataRead.getInstance().AddResource(bmd.itemType, bmd.itemID, bmd.count);

        // The slot is flagged sold only after the item has been granted.
        bmi[index].soldType = SoldType.isSold;

        // Saving must come before initPanel, because initPanel rebuilds bmi from the saved string
        // and an unsaved sold flag would be lost on redraw.
        TactilePlayerData.SetString("blackMarketData", blackMarketItemsToString(bmi));
        closeItemInfo();
        initPanel();
    }
    
}
