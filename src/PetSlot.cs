/*
 * Drives one slot of the pet panel. The slot's type, minus one, indexes the list of recruited
 * pets; RefreshData fills the texts and keeps one model for that pet under the "Pets" object, and
 * an index with no pet clears the slot. The buttons upgrade the pet with gold or diamonds from the
 * level table, send it to battle, or delete it, the last two first breaking off a treasure hunt
 * the pet is on. Changes are broadcast through PetsManager's static events so every enabled slot
 * refreshes itself.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PetSlot : MonoBehaviour 
{
    public PetSlotType slotType;
    public PetsType petType;
    public GameObject myPet;

    public Image costType;

    public Text text_petName;
    public Text text_petInfo;

    public Text text_nextLevel;
    public Text text_level;
    public Text text_skillStone;
    public Text text_maxLevel;

    public Color[] colors;

    public GameObject battleButton;
    public GameObject lockMask;
    public GameObject deleteButton;

    /// <summary>
    /// Container for the models, found by name on first need and then cached.
    /// </summary>
    private GameObject pets;
    public Transform petPos;

    /// <summary>
    /// petLevel and petId are cached by RefreshData; a petType of None marks an empty slot.
    /// </summary>
    private int petLevel;
    private int petId;

    private void Start()
    {
        RefreshData();
        CheckLock();
        CheckBattleButton();
    }
    private void OnEnable()
    {
        PetsManager._petToBattle += Handle_petToBattle;
        PetsManager._refreshData += Handle_refreshData;
        PetsManager._petDelete += Handle_petDelete;
    }
    void Handle_petDelete(PetSlotType _type, bool isDelete)
    {
        // Acts only when isDelete is true, the type matches this slot and a model exists. The
        // refund is computed before the model goes, from the petLevel of the last refresh.
        if (isDelete && myPet && slotType == _type)
        {
            getHistoryLevelUpCostCount();
            Destroy(myPet);
        }
    }
    void Handle_refreshData()
    {
        RefreshData();
        CheckLock();
        CheckBattleButton();
    }
    void Handle_petToBattle()
    {
        CheckBattleButton();
    }
    private void OnDisable()
    {
        PetsManager._petToBattle -= Handle_petToBattle;
        PetsManager._refreshData -= Handle_refreshData;
        PetsManager._petDelete -= Handle_petDelete;
    }

    //刷新视图
    void RefreshData()
    {
        PetManager pm = DataRead.getInstance().getPetManager();
        List<UserPetData> recruited = pm.getAllRecuritPet();
        // For a slot type with value 3 this reads index 2; with only two recruited pets that index
        // is out of range, so the slot is cleared and its model destroyed.
        int index = (int)slotType - 1;
        if (index >= recruited.Count)
        {
            petType = PetsType.None;
            petId = 0;
            // The chained assignment blanks all six texts at once.
            text_petName.text = text_level.text = text_maxLevel.text = text_petInfo.text = text_nextLevel.text = text_skillStone.text = "";
            if (myPet)
            {
                Destroy(myPet);
            }
            return;
        }
        UserPetData upd = recruited[index];
        PetData pd = pm.getPetData(upd.petId);
        petType = pd.petsType;
        petLevel = upd.level;
        petId = upd.petId;
        // One model a slot, named after its model so PetSelectLine can find it.
        if (myPet && myPet.name != pd.model)
        {
            Destroy(myPet);
        }
        if (!myPet)
        {
            if (pets == null)
            {
                pets = GameObject.Find("Pets");
            }
            myPet = Instantiate(Resources.Load<GameObject>("Pets/" + pd.model), petPos.position, Quaternion.identity);
            myPet.transform.SetParent(pets.transform);
            myPet.name = pd.model;
        }
        PetUpData pud = DataRead.getInstance().getPetUpDataManager().getPetUpData(petLevel);
        text_petName.text = pd.name;
        // colors needs an entry for each color value a pet can have.
        text_petName.color = colors[(int)pd.color];
        text_level.text = petLevel.ToString();
        // The level cap comes from the pet's star count.
        text_maxLevel.text = pm.getLevelLimit(upd.star).ToString();
        text_petInfo.text = pd.skillName + " " + upd.getSkillValue();
        // The next-level value is ceil(baseValue + valueGrowth × (level + 1)); with base 10 and
        // growth 2.5, level 3 gives 20 and level 4 gives 22.5, shown as 23.
        text_nextLevel.text = Mathf.CeilToInt((float)pd.baseValue + (float)pd.valueGrowth * (petLevel + 1)).ToString();
        // Shows row petLevel of the upgrade table, the same row UpgradeButton charges.
        text_skillStone.text = pud.cost.ToString();
        costType.SetSprite(ItemData.getImageName(pud.costType));
    }

    void CheckBattleButton()
    {
        // The battle button shows only for an occupied slot whose pet is not already in battle;
        // the delete button shows for any occupied slot.
        battleButton.SetActive(petType != PetsType.None && !DataRead.getInstance().getPetManager().isBattle(petId));
        deleteButton.SetActive(petType != PetsType.None);
    }

    void CheckLock()
    {
        if (petType == PetsType.None)
        {
            lockMask.SetActive(true);
        }
        else
        {
            lockMask.SetActive(false);
        }
    }

    /// <summary>
    /// Refunds 60 percent of what the pet's levels cost: rows 1 to petLevel - 1 are summed per
    /// currency, then scaled and truncated. A level 4 pet with gold rows of 100, 200 and 300 sums
    /// to 600 and returns 360 coins; other cost types are left out.
    /// </summary>
    void getHistoryLevelUpCostCount()
    {
        int _coins = 0;
        int _diamonds = 0;
        for (int i = 1; i < petLevel; i++)
        {
            PetUpData pud = DataRead.getInstance().getPetUpDataManager().getPetUpData(i);
            int value = pud.cost;
            if (pud.costType == ItemType.Gold)
            {
                _coins += value;                
            }
            else if (pud.costType == ItemType.Diamond)
            {
                _diamonds += value;
            }
        }
        _coins = (int)(_coins * 0.6f);
        _diamonds = (int)(_diamonds * 0.6f);
        PlayerData.SaveCoins(_coins);
        PlayerData.SaveDiamonds(_diamonds);
    }

    public void UpgradeButton()
    {
        PetManager pm = DataRead.getInstance().getPetManager();
        // Looks the pet up by type; nothing happens when none is found or when it is at its star's
        // level cap.
        UserPetData upd = pm.getUserPetData(petType);
        if (upd == null || upd.level >= pm.getLevelLimit(upd.star))
        {
            return;
        }
        // Row L of the table is the step from level L to L+1.
        PetUpData pud = DataRead.getInstance().getPetUpDataManager().getPetUpData(upd.level);
        // Resources are checked before anything is spent, and a shortfall opens the matching
        // not-enough dialog.
        if (!PlayerData.isResourceEnough(pud.cost, pud.costType))
        {
            SmallTipsManager.OnShowNotEnoughGroup(pud.costType == ItemType.Diamond ? ResourceType.Diamonds : ResourceType.Coins, true);
            return;
        }
        if (pud.costType == ItemType.Gold)
        {
            PlayerData.SaveCoins(0, pud.cost, GoldCost.UpgradePet, null);
        }
        else
        {
            PlayerData.SaveDiamonds(0, pud.cost, DiamondCost.UpgradePet, null);
        }
        pm.addUserPetLevel(upd);
        PetLevelUpEffectPlay();
        MissionManager.addMissionProgress(TaskType.Pet_Up, 1);
        // The broadcast makes every slot rerun RefreshData, CheckLock and CheckBattleButton, so
        // the new level and cost show at once.
        PetsManager.OnRefreshData();
        AudioManager.OnAudioPlay("Button01", 1f, 1f, false, 0f);
    }
    public void BattleButton()
    {
        // breakOutTreasurePrompt returns true after opening a prompt, and sureBattle then runs
        // later as its callback with the player's answer; otherwise it runs now as if confirmed.
        if (!breakOutTreasurePrompt(sureBattle))
        {
            sureBattle(true);
        }
        AudioManager.OnAudioPlay("Button01", 1f, 0.75f, false, 0f);
    }
    void sureBattle(bool isSure, object data = null)
    {
        if (isSure)
        {
            // Going to battle goes ahead only once the hunt has been cleared.
            if (clearTreasure())
            {
                PetManager pm = DataRead.getInstance().getPetManager();
                pm.setToBattle(pm.getUserPetData(petId));
                PetsManager.OnPetToBattle();
            }
        }
    }
    /// <summary>
    /// True only while a hunt is working and this pet's id, as a string, is one of the two selected
    /// pets.
    /// </summary>
    bool breakOutTreasurePrompt(PromptView.promptCallBack callBack)
    {
        if (DataRead.getInstance().getOtherDataManager().treasureData.workStatus == TreasureData.TreasureStatus.Working)
        {
            if (DataRead.getInstance().getOtherDataManager().treasureData.petSelect == petId.ToString() ||DataRead.getInstance().getOtherDataManager().treasureData.petSelect2==petId.ToString())
            {
                PromptView.promptTo("提示", "该宠物正在寻宝中,继续该操作将中断寻宝", "继 续", "取 消", callBack);
                return true;
            }
        }
        return false;
    }
    bool clearTreasure()
    {
        if (DataRead.getInstance().getOtherDataManager().treasureData.workStatus == TreasureData.TreasureStatus.Working)
        {
            if (DataRead.getInstance().getOtherDataManager().treasureData.petSelect == petId.ToString() ||DataRead.getInstance().getOtherDataManager().treasureData.petSelect2==petId.ToString())
            {
                // Breaking off the hunt needs server time; without it a notice shows and the false
                // result stops the caller.
                if (DataRead.getInstance().getOtherDataManager().timeData.isGetSeverTime)
                {
                    DataRead.getInstance().getOtherDataManager().treasureData.breakOffWork();
                }
                else
                {
                    PromptView.promptTo("提示", "中断寻宝需要网络连接", "确 定", null);
                    return false;
                }
            }
        }
        // Frees this pet's hunt selection by setting it to -1, whether or not a hunt was working;
        // when the id fills both fields only the first is cleared.
        if(DataRead.getInstance().getOtherDataManager().treasureData.petSelect == petId.ToString())
        {
            DataRead.getInstance().getOtherDataManager().treasureData.petSelect = "-1";
        }else if(DataRead.getInstance().getOtherDataManager().treasureData.petSelect2==petId.ToString()){
            DataRead.getInstance().getOtherDataManager().treasureData.petSelect2 = "-1";
        }        
        return true;
    }
    public void DeleteButton()
    {
        if (!breakOutTreasurePrompt(deleteSure))
        {
            deleteSure(true);
        }
        AudioManager.OnAudioPlay("Button01", 1f, 1f, false, 0f);
    }
    void deleteSure(bool isSure, object data = null)
    {
        if (isSure)
        {
            if (clearTreasure())
            {
                PetsManager.OnPetDelete(slotType,false);
            }
        }        
    }

    void PetLevelUpEffectPlay()
    {
        GameObject effect = GameObject.Find("PetLevelUpEffect");
        // Moves the scene's level-up particles to the model's x and y, keeping the effect's own
        // depth.
        effect.transform.position = new Vector3(myPet.transform.position.x, myPet.transform.position.y, effect.transform.position.z);
        effect.GetComponent<ParticleSystem>().Play();
    }

}
