/*
 * Holds one level's display and reward data, filled in two steps from the pass data table. PreInit
 * looks up the PassData for the id and copies the type, name and previous level. Init must come
 * after it, because Init reads the cached passData to fill in rewards, enemy icons, floor count
 * and energy cost. When there is no pass data, Init falls back to the localized names set in the
 * inspector. Clear state, stars and battle eligibility are looked up per level and per current
 * Manager.difficultyLevel.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LitJson;

[Serializable]
public class LevelInfos
{
    public LevelType levelType;
    public enum LevelType
    {
        Normal,
        Boss,
        Cave,
        Box,
        Tower,
        Infinity,
    }

    public int levelID;
    public string levelName;
    public BackGroundType backGround;
    public levelMusicType music;
    public List<levelNameLocalization> localizations;
    public List<PassReward> reward;
    public List<Sprite> enemys;
    public int floorCount;
    public Vector2 coinsReward;
    /// <summary>
    /// -1 means there is no preceding level; Init resets it to -1 when no pass data exists.
    /// </summary>
    public int lastLevel = -1;

    public int delEnergy = 0;
    public int stoneNum = 0;

    /// <summary>
    /// Cached by PreInit. If Init runs without PreInit, it finds this null and takes the
    /// localization branch.
    /// </summary>
    private PassData passData;
    [HideInInspector]
    public bool isInit;

    public LevelInfos()
    {
    }

    public void PreInit(int levelId)
    {
        levelID = levelId;
        passData = DataRead.getInstance().getPassDataManager().getPassDataByLevelID(levelID);
        if (passData != null)
        {
            levelType = (LevelType)passData.levelType;
            levelName = passData.levelName;
            lastLevel = passData.lastLevel;
        }
    }

    public void Init(int levelId)
    {
        levelID = levelId;

        reward = new List<PassReward>();
        enemys = new List<Sprite>();
        if (passData != null)
        {
            levelType = (LevelType)passData.levelType;
            levelName = passData.levelName;
            lastLevel = passData.lastLevel;
            stoneNum = passData.stoneNum;
            // Box and Infinity levels keep only type, name, previous level and stone count; their
            // reward and enemy lists stay empty.
            if (levelType!=LevelType.Box && levelType!=LevelType.Infinity)
            {
                backGround = (BackGroundType)passData.backGround;
                music = (levelMusicType)passData.music;

                int rewardLength = passData.reward.Length;
                for (int i = 0; i < rewardLength; i++)
                {
                    reward.Add(passData.reward[i]);
                }
                int enemyLength = passData.enemys.Length;
                // coinsReward is set to zero here and is not filled from the pass data.
                coinsReward = Vector2.zero;
                for (int i = 0; i < enemyLength; i++)
                {
                    // Each enemy entry is converted to a monster id and stored as that monster's
                    // icon sprite, so enemys holds one sprite per entry.
                    MonsterData monster = DataRead.getInstance().getMonsterDataManager().getMonsterDataById(Convert.ToInt32(passData.enemys[i]));
                    enemys.Add(monster.getMonsterIconSprite());
                }
                floorCount = passData.floorEnemys.Count;
                delEnergy = passData.delEnergy;
            }
            else
            {
            }
        }
        else
        {
            // A later match overwrites an earlier one, so the last entry for the system language
            // wins. If nothing matches, levelName stays unchanged.
            for (int i = 0; i < localizations.Count; i++)
            {
                if (Application.systemLanguage==localizations[i].language)
                {
                    levelName = localizations[i].levelName;
                }
            }
            lastLevel = -1;
        }
        isInit = true;
    }

    public PassData getPassData()
    {
        return passData;
    }

    public int getLevelStar()
    {
        // The star rating is stored per level and per difficulty.
        return DataRead.getInstance().getPassDataManager().getLevelStar(levelID, Manager.difficultyLevel);
    }

    public void LevelClear(int star)
    {
        DataRead.getInstance().getPassDataManager().setClear(levelID, Manager.difficultyLevel, star);
    }

    public bool IsClear()
    {
        return passIsClear(levelID);
    }

    public static bool passIsClear(int levelID)
    {
        return DataRead.getInstance().getPassDataManager().isClear(levelID, Manager.difficultyLevel);
    }

    public static bool isCanBattle(int levelID)
    {
        return DataRead.getInstance().getPassDataManager().isCanBattle(levelID, Manager.difficultyLevel);
    }

}
