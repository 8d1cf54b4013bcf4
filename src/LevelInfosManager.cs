/*
 * Drives the level details panel. When MenuManager raises a level-info event, it stores the chosen
 * level in Manager's static fields and fills in the name, stars, reward slots and energy cost. The
 * two battle buttons then read that stored level. FightButton charges energy and loads the battle
 * scene. FastFightButton works only for three-star levels: it settles the level at once by summing
 * monster exp and coins, granting rewards, and sharing exp among temporary player clones.
 * Handle_levelInfo must run before either button, because both read Manager.levelInfo.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;

public class LevelInfosManager : MonoBehaviour
{

    public Text levelName;
    public Text energyText;
    /// <summary>
    /// reward list
    /// </summary>
    public List<Image> rewardTips;

    private RectTransform myTransfrom;

    /// <summary>
    /// One image per possible star; LevelInfoDisplay turns on a prefix of them matching the level's
    /// rating.
    /// </summary>
    public Image[] stars;

    public GameObject infoPanel;

    public GameObject fastBattlePanel;

    /// <summary>
    /// Result slots of the fast battle panel, indexed by reward position, so their count limits how
    /// many rewards one fast battle can show.
    /// </summary>
    public GameObject[] itemAward;
    public Text GoldText;
    public Text ExpText;

    /// <summary>
    /// Energy cost of the shown level, set by LevelInfoDisplay and charged by FastFightButton;
    /// FightButton reparses the cost from energyText instead.
    /// </summary>
    private int costEnergy;

    public GameObject fastBattleButton;
    public Transform battleButton;

    public GameObject fastBattleTips;

    // Use this for initialization
    void Awake()
    {
        myTransfrom = GetComponent<RectTransform>();
    }

    void OnEnable()
    {
        // During the tutorial, fast battle is hidden and the battle button moves to the centre (x
        // 0); otherwise they sit side by side with the battle button at x 170.
        if (DataRead.getInstance().getOtherDataManager().isTutorial())
        {
            fastBattleButton.SetActive(false);
            battleButton.localPosition = new Vector3(0, -194, 0);
        }
        else
        {
            fastBattleButton.SetActive(true);
            battleButton.localPosition = new Vector3(170, -194, 0);
        }
        // Both panels start hidden, and the info panel only appears once a level-info event
        // arrives.
        infoPanel.gameObject.SetActive(false);
        fastBattlePanel.gameObject.SetActive(false);
        // The subscription is paired with the unsubscribe in OnDisable, so only an enabled panel
        // reacts to level selection.
        MenuManager._levelInfo += Handle_levelInfo;
    }

    void Handle_levelInfo(LevelInfos info)
    {
        infoPanel.gameObject.SetActive(true);
        // These statics are what FastFightButton, FightButton and other scripts read later, so
        // they must be set before LevelInfoDisplay or any button press.
        Manager.levelInfo = info;
        Manager.levelId = info.levelID;
        LevelInfoDisplay(info);
    }

    void OnDisable()
    {
        MenuManager._levelInfo -= Handle_levelInfo;
    }

    void LevelInfoDisplay(LevelInfos info)
    {
        levelName.text = info.levelName;


        GameObject[] guideBackGround = GameObject.FindGameObjectsWithTag("GuideBackGround");
        if (guideBackGround.Length > 0)
        {
            // Only the first object tagged GuideBackGround is hidden, and it is hidden by scaling
            // to zero rather than by deactivating it.
            guideBackGround[0].transform.localScale = Vector3.zero;
        }

        // For example, a rating whose value is 2 gives starCount 1, so stars[0] and stars[1] show
        // and any further stars are hidden.
        int starCount = info.getLevelStar() - 1;
        for (int i = 0; i < stars.Length; i++)
        {
            if (i <= starCount)
            {

                stars[i].gameObject.SetActive(true);

            }
            else
            {

                stars[i].gameObject.SetActive(false);
            }
        }

        // Fast battle is offered only for three-star levels; below that, the tip shows and the
        // button is disabled and greyed, matching the guard in FastFightButton.
        if (info.getLevelStar() == levelStars.three)
        {
            fastBattleTips.gameObject.SetActive(false);
            fastBattleButton.GetComponent<Button>().enabled = true;
            fastBattleButton.transform.FindChild("Button").GetComponent<Image>().SetSprite("ButtonAble");
        }
        else
        {
            fastBattleTips.gameObject.SetActive(true);
            fastBattleButton.GetComponent<Button>().enabled = false;
            fastBattleButton.transform.FindChild("Button").GetComponent<Image>().SetSprite("ButtonDisable");
        }
        // Slots past the level's reward count are reset to the empty "slot" state, so that a slot
        // filled for a previous level does not keep its old icon.
        for (int i = 0; i < rewardTips.Count; i++)
        {
            if (i < info.reward.Count)
            {
                PassReward reward = info.reward[i];

                rewardTips[i].gameObject.SetActive(true);
                if (reward.type == ItemType.Pet_Fragment)
                {
                    // The pet id is stored as a string and parsed here, so a non-numeric itemId
                    // throws.
                    PetData data = DataRead.getInstance().getPetManager().getPetData(int.Parse(reward.itemId));
                    rewardTips[i].transform.FindChild("icon").GetComponent<Image>().SetSprite(data.head);
                    // A pet fragment is no equipment: the slot keeps its frame's name ("slot"), which
                    // LevelRewardTipButton passes over.
                    rewardTips[i].gameObject.name = rewardTips[i].sprite.name;
                    rewardTips[i].transform.FindChild("fragment").gameObject.SetActive(true);
                }
                else if (reward.type == ItemType.Equip)
                {
                    EquipData data = DataRead.getInstance().getEquipDataManager().getEquipDataById(Convert.ToInt32(reward.itemId));
                    rewardTips[i].transform.FindChild("icon").GetComponent<Image>().sprite = data.getEquipIconSprite();
                    // Fragment equipment shows the fragment badge, and its icon sprite is renamed
                    // to the equipment's model so the lookup by slot name can find it.
                    if (data.equipType == EquipType.Fragment)
                    {
                        rewardTips[i].transform.FindChild("fragment").gameObject.SetActive(true);
                        rewardTips[i].transform.FindChild("icon").GetComponent<Image>().sprite.name = data.getEquips().model;
                    }
                    else
                    {
                        rewardTips[i].transform.FindChild("fragment").gameObject.SetActive(false);
                    }
                    // LevelRewardTipButton looks the item up by the slot's name as a model.
                    rewardTips[i].gameObject.name = rewardTips[i].transform.FindChild("icon").GetComponent<Image>().sprite.name;
                }
            }
            else
            {
                rewardTips[i].transform.FindChild("icon").GetComponent<Image>().SetSprite("slot");
                // The name "slot" makes LevelRewardTipButton ignore presses on this empty slot.
                rewardTips[i].gameObject.name = "slot";
                rewardTips[i].transform.FindChild("fragment").GetComponent<Image>().SetSprite("0");
            }

        }



        costEnergy = info.delEnergy;
        // FightButton reads the cost back with Substring(2), so this "- " prefix must stay exactly
        // two characters; for example, "- 6" yields 6.
        energyText.text = "- " + info.delEnergy;

    }



    public void FastFightButton()
    {
        // Same three-star rule as the disabled button, checked again in case the method is called
        // directly.
        if (Manager.levelInfo.getLevelStar() != levelStars.three) return;
        // Without enough energy, the add-energy dialog opens and nothing is charged or granted.
        if (PlayerData.GetMyEnergy() < costEnergy)
        {
            EnergyManager.OnOpenAddEnergyGroup(true);
            AnalyseUtil.firstNoEnergy();
            return;
        }

        // Tower levels use up one tower attempt and count toward the Finish_Tanxian mission, the
        // same as a normal fight.
        if (Manager.levelInfo.levelType == LevelInfos.LevelType.Tower)
        {
            DataRead.getInstance().getOtherDataManager().towerFightCountData.delValue(1);
            MissionManager.addMissionProgress(TaskType.Finish_Tanxian, 1);
        }
        PlayerData.SetMyEnergy(0, costEnergy);
        AnalyseUtil.startLevel(Manager.levelInfo.levelID.ToString());
        fastBattlePanel.gameObject.SetActive(true);

        PassData passData = DataRead.getInstance().getPassDataManager().getPassDataByLevelID(Manager.levelId);
        // Init is called before the loop, which adds exp and coins onto Manager.
        Manager.Init();
        foreach (FloorData floor in passData.floorEnemys)
        {
            foreach (int monType in floor.enemys)
            {
                MonsterData monData = DataRead.getInstance().getMonsterDataManager().getMonsterDataById(monType);
                if (monData != null)
                {
                    // Above difficulty 0, every monster except id 2001 gives double exp and a
                    // doubled coin range.
                    if (Manager.difficultyLevel > 0 && monData.id != 2001)
                    {
                        Manager.AddExp(monData.exp * 2);
                        // Random.Range with ints excludes its upper bound. With coinsDropTimes 5,
                        // this branch gives 8 to 10 coins and the normal branch gives 3 to 5.
                        Manager.coins += UnityEngine.Random.Range(monData.coinsDropTimes * 2 - 2, monData.coinsDropTimes * 2 + 1);
                    }
                    else
                    {
                        Manager.AddExp(monData.exp);
                        Manager.coins += UnityEngine.Random.Range(monData.coinsDropTimes - 2, monData.coinsDropTimes + 1);
                    }

                }
            }
        }
        // Rewards are taken after the exp and coin totals are built, and each reward is granted
        // inside the display loop below.
        List<ItemData> rewards = Manager.getRewardData();
        foreach (GameObject item in itemAward)
        {
            item.SetActive(false);
        }
        // rewards.Count must not exceed itemAward.Length. Rewards of types other than pet fragment
        // or equipment are still granted but keep the slot's previous icon.
        for (int i = 0; i < rewards.Count; i++)
        {
            itemAward[i].SetActive(true);
            if (rewards[i].itemType == ItemType.Pet_Fragment)
            {

                PetData data = DataRead.getInstance().getPetManager().getPetData(rewards[i].itemId);
                itemAward[i].transform.FindChild("fragment").gameObject.SetActive(true);
                itemAward[i].transform.FindChild("icon").GetComponent<Image>().SetSprite(data.head);
                itemAward[i].transform.FindChild("number").GetComponent<Text>().text = "x " + rewards[i].num;
            }
            else if (rewards[i].itemType == ItemType.Equip)
            {
                EquipData data = DataRead.getInstance().getEquipDataManager().getEquipDataById(rewards[i].itemId);
                itemAward[i].transform.FindChild("icon").GetComponent<Image>().sprite = data.getEquipIconSprite();
                itemAward[i].transform.FindChild("number").GetComponent<Text>().text = "x " + rewards[i].num;
                if (data.equipType == EquipType.Fragment)
                {
                    itemAward[i].transform.FindChild("fragment").gameObject.SetActive(true);
                }
                else
                {
                    itemAward[i].transform.FindChild("fragment").gameObject.SetActive(false);
                }
            }
            DataRead.getInstance().AddResource(rewards[i].itemType, rewards[i].itemId, rewards[i].num);
        }

        GoldText.text = "+" + Manager.coins;
        ExpText.text = "+" + Manager.exp;
        // Coins are granted separately as gold, after the item rewards.
        DataRead.getInstance().AddResource(ItemType.Gold, 0, Manager.coins);

        //Gain exp for my players.
        string[] PlayerParams = new string[] { "PlayerCreator1", "PlayerCreator2", "PlayerCreator3" };
        List<Players> createPlayers = new List<Players>();
        foreach (string parmStr in PlayerParams)
        {
            // Each saved team slot holds an asset name; empty slots return null and are skipped.
            string playerAssetName = TactilePlayerData.GetString(parmStr);
            if (playerAssetName != null)
            {
                // The clones exist only to apply exp through Players, and each one is destroyed
                // right after.
                GameObject newObj = ObjectBuffer.CloneObject(playerAssetName);
                Players newSC = newObj.GetComponent<Players>();
                createPlayers.Add(newSC);
            }
        }

        UserPetData toBattlePetData = DataRead.getInstance().getPetManager().getToBattleUserPetData();
        float additionMult = 0;
        if (toBattlePetData != null)
        {
            // Only the deployed pet with id 102 adds an exp bonus, and its skill value is a
            // percentage.
            if (toBattlePetData.petId == 102)
            {
                additionMult = toBattlePetData.getSkillValue();
            }
        }
        foreach (Players playerToAddExp in createPlayers)
        {
            playerToAddExp.player.LoadExtraProperty();
            // Exp is split evenly, then scaled by the pet bonus and the player's expMult
            // percentage. For example, 300 exp over three players, with no pet bonus and expMult
            // 50, gives 100 × 1 × 1.5 = 150 each.
            int extraExp = Mathf.CeilToInt(Manager.exp / createPlayers.Count * (1f + additionMult * 0.01f) * (1 + playerToAddExp.player.extraProperty.expMult * 0.01f));
            playerToAddExp.addExp(extraExp);
            GameObject.Destroy(playerToAddExp.gameObject);
        }
    }

    public void CloseFastFight()
    {
        fastBattlePanel.gameObject.SetActive(false);
    }

    public void BackButton()
    {
        // Leaving the panel is blocked during the tutorial.
        if (DataRead.getInstance().getOtherDataManager().isTutorial())
            return;
        infoPanel.gameObject.SetActive(false);
        MenuManager.OnLevelInfoClose();
        AudioManager.OnAudioPlay("Button01");
    }

    public void FightButton()
    {
        // Players with the auto-attack purchase start the level without any energy check or
        // charge, and this path also skips the analytics call and the tower counting.
        if (PlayerData.HasPurchaseAutoAttackFaster())
        {
            LoadingManager.LoadingLevel("Level");
            MenuManager.OnToBattleButtonClick();
        }
        else
        {
            // The cost is recovered from the displayed text, which LevelInfoDisplay writes as "-
            // N".
            if (PlayerData.GetMyEnergy() >= int.Parse(energyText.text.Substring(2)))
            {
                LoadingManager.LoadingLevel("Level");
                MenuManager.OnToBattleButtonClick();
                PlayerData.SetMyEnergy(0, int.Parse(energyText.text.Substring(2)));
                AnalyseUtil.startLevel(Manager.levelInfo.levelID.ToString());
                if (Manager.levelInfo.levelType == LevelInfos.LevelType.Tower)
                {
                    DataRead.getInstance().getOtherDataManager().towerFightCountData.delValue(1);
                    MissionManager.addMissionProgress(TaskType.Finish_Tanxian, 1);
                }
            }
            else
            {
                EnergyManager.OnOpenAddEnergyGroup(true);
                AnalyseUtil.firstNoEnergy();
            }
        }
    }

}
