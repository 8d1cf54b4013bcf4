/*
 * Holds the battle's shared static state and its static event hub. Init resets the per-run
 * counters (coins, diamonds, keys, exp, floor and star), while levelId, levelInfo and
 * difficultyLevel decide what getRewardData rolls and what OnVictroy records. The nested Level and
 * Skills classes pair each static event with an On method that raises it only when it has
 * subscribers, so raising with no listeners does nothing. Floor progress runs through these
 * events: SetTotalFloor fixes the floor count, OnShowNextFloorButton advances floorNum until it
 * reaches that count and then raises victory, and an exp victory moves the persisted TargetLevel
 * on and passes the star count to levelInfo.LevelClear. Because the events are static, subscribers
 * stay attached until they remove themselves; the tip scripts here add handlers in OnEnable and
 * remove them in OnDisable.
 */
using UnityEngine;
using System.Collections.Generic;
using System;



public class Manager
{


    #region ...variable...
    [HideInInspector]
    public static int saveSlot;

    public static int coins;
    public static int diamonds;
    public static int keys;

    public static bool isOpenBox;
    public static bool hasPlayerLevelUp;

    /// <summary>
    /// Reloaded from the other-data manager by Init; getRewardData uses it to force tutorial drops.
    /// </summary>
    private static bool isTutorial = false;

    public static int levelId = 1;
    public static LevelInfos levelInfo = new LevelInfos();

    public static int exp;
    public static int expAddSpeed;
    public static int expTotal;
    /// <summary>
    /// Init sets it to levelStars.three; OnVictroy passes negative values on as 0.
    /// </summary>
    public static int star;
    /// <summary>
    /// 0 means no multiplier; SetExpMult sets 0.5 and hasExpMult treats any positive value as
    /// active.
    /// </summary>
    private static float expMult;

    /// <summary>
    /// Zero-based count of floors cleared in the current level; Init resets it and
    /// OnShowNextFloorButton increments it.
    /// </summary>
    public static int floorNum;
    /// <summary>
    /// Set by SetTotalFloor; once floorNum reaches it the level is won instead of showing the
    /// next-floor button.
    /// </summary>
    static int floorTotal;

    public static bool isToCamp = false;

    public static string testString;
    public static string warriorTestStr;
    public static int difficultyLevel;

    #endregion

    #region ...constructor...

    /// <summary>
    /// Init does not touch levelId, levelInfo, difficultyLevel or the exp multiplier, so those keep
    /// whatever values they already had.
    /// </summary>
    public static void Init()
    {
        isTutorial = DataRead.getInstance().getOtherDataManager().isTutorial();
        floorNum = 0;
        coins = 0;
        diamonds = 0;
        keys = 0;
        exp = 0;
        star = levelStars.three;
        expTotal = 0;
        isOpenBox = false;
        hasPlayerLevelUp = false;
        // The persisted FirstRun key makes this 3-potion grant happen once per saved player data,
        // not once per Init.
        if (!TactilePlayerData.HasKey("FirstRun"))
        {
            PotionManager.SetPotionCount(PotionType.SpPotion, 3, 0);
            TactilePlayerData.SetInt("FirstRun",1);
        }
    }

    /// <summary>
    /// Builds the reward list from levelInfo.reward. Normal levels roll each entry: an entry is
    /// kept when its rate is at least a roll of 0 to 99, so a rate of 30 wins on 31 rolls out of
    /// 100 and a rate of 100 always wins. Tower levels keep every entry as equipment with a count
    /// fixed by position: index 1 gets 8, index 2 gets 6, any other index gets 4. The list can come
    /// back empty only for a tower level with no rewards.
    /// </summary>
    public static List<ItemData> getRewardData()
    {
        List<ItemData> data = new List<ItemData>();
        
        for (int i = 0; i < levelInfo.reward.Count; i++)
        {
            ItemData itemData = new ItemData();
            if (levelInfo.levelType != LevelInfos.LevelType.Tower)
            {
                int rate = UnityEngine.Random.Range(0, 100);
                // In the tutorial the roll is forced to 0, so the entry wins whenever its rate is
                // 0 or more: on level 5 only for the reward with itemId "1003", on every other
                // level for all rewards.
                if (isTutorial)
                {
                    if (levelId == 5)
                    {
                        if (levelInfo.reward[i].itemId == "1003")
                        {
                            rate = 0;
                        }
                    }
                    else
                    {
                        rate = 0;
                    }
                }
                // A lost roll skips the entry entirely, so nothing is added for it.
                if (levelInfo.reward[i].rate >= rate)
                {
                    itemData.itemType = levelInfo.reward[i].type;
                    itemData.itemId = int.Parse(levelInfo.reward[i].itemId);
                    itemData.num = levelInfo.reward[i].number;
                    if (difficultyLevel > 0)
                    {
                        // Any difficulty above 0 doubles the count, e.g. 3 becomes 6.
                        itemData.num += itemData.num;
                    }
                }
                else { continue; }
            }
            else
            {
                itemData.itemType = ItemType.Equip;

                itemData.itemId = int.Parse(levelInfo.reward[i].itemId);
                if (i == 1)
                {
                    itemData.num = 8;
                }
                else if (i == 2)
                {
                    itemData.num = 6;
                }
                else
                {
                    itemData.num = 4;
                }
            }

            data.Add(itemData);
        }

        // When a normal level's rolls give nothing, one strengthen equipment is granted instead,
        // picked from the sorted strengthen list by difficultyLevel; difficultyLevel must
        // therefore be below that list's count, or the index throws.
        if (levelInfo.levelType != LevelInfos.LevelType.Tower && data.Count == 0)
        {
            List<EquipData> equipDatas = DataRead.getInstance().getEquipDataManager().getEquipTypeList(EquipType.Strengthen);
            equipDatas.Sort();
            EquipData strengthenData = equipDatas[difficultyLevel];
            ItemData strengthenItem = new ItemData();
            strengthenItem.itemType = ItemType.Equip;
            strengthenItem.itemId = strengthenData.id;
            strengthenItem.num = 1;

            data.Add(strengthenItem);

        }
        return data;
    }


    /// <summary>
    /// expAddSpeed follows the running total rather than the added amount: adding 20 and then 30
    /// leaves both exp and expAddSpeed at 50.
    /// </summary>
    public static void AddExp(int _exp)
    {
        exp += _exp;
        expAddSpeed = exp;
    }

    public static float ExpMult
    {
        get
        {
            return expMult;
        }
        set
        {
           expMult = value;
        }
    }

    public static bool hasExpMult()
    {
        return ExpMult > 0;
    }

    public static void SetExpMult()
    {
        ExpMult = 0.5f;
    }

    public static void ClearExpMult()
    {
        ExpMult = 0f;
    }

    /// <summary>
    /// With the default of 0, the first OnShowNextFloorButton call already ends the level, since
    /// floorNum becomes 1 and 1 &gt;= 0.
    /// </summary>
    public static void SetTotalFloor(int count)
    {
        floorTotal = count;
    }

    #endregion

    /// <summary>
    /// Persisted as "targetLevel" in TactilePlayerData with a default of 1; the tip scripts compare
    /// it with 5 and 6 to decide which guides run.
    /// </summary>
    public static int TargetLevel
    {
        get
        {
            return TactilePlayerData.GetInt("targetLevel",1);
        }
        set
        {
            TactilePlayerData.SetInt("targetLevel", value);
        }
    }

    /// <summary>
    /// Returns every object tagged Player whose name matches exactly, possibly several, or an empty
    /// list; FindGameObjectsWithTag only finds active objects.
    /// </summary>
    public static List<GameObject> players(string name)
    {
        List<GameObject> player = new List<GameObject>();
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
        foreach(GameObject gameObject in players)
        {
            if(gameObject.name == name)
            {
                player.Add(gameObject);
            }
        }
        return player;
    }

    #region ...set event...

    /// <summary>
    /// Each block below declares a delegate, a static event of that type and an On method that
    /// raises it, so call sites need no null check of their own.
    /// </summary>
    public class Level
    {
        #region ...Game process...
        public delegate void SpawnEnemyComplate();
        public static event SpawnEnemyComplate _spawnEnemyComplate;
        public static void OnSpawnEnemyComplate()
        {
            if (_spawnEnemyComplate != null)
            {
                _spawnEnemyComplate();
            }
        }

        public delegate void EnemyTrunHandler();
        public static event EnemyTrunHandler _enemyTrun;
        /// <summary>
        /// Both turn raisers also write a marker string into Manager.testString before raising.
        /// </summary>
        public static void OnEnemyTrun()
        {
            Manager.testString = "OnEnemyTrun";
            if (_enemyTrun != null)
            {
                _enemyTrun();
            }
        }

        public delegate void PlayerTrunHandler();
        public static event PlayerTrunHandler _playerTrun;
        public static void OnPlayerTrun()
        {
            Manager.testString = "playerTrun";
            if (_playerTrun != null)
            {
                _playerTrun();
            }
        }

        public delegate void MoveNextFloorHandler(int id);
        public static event MoveNextFloorHandler moveNextFloor;
        /// <summary>
        /// Sends the current floorNum to listeners, then switches auto fight off and starts the
        /// player's turn; when moveNextFloor has no listeners none of this happens, including the
        /// turn change.
        /// </summary>
        public static void OnMoveNextFloor()
        {
            if (moveNextFloor != null)
            {
                moveNextFloor(floorNum);
                //auto fight
                OnAutoFight(false);
                OnPlayerTrun();
            }
        }

        public delegate void DestroyDeadEnemysHandler();
        public static event DestroyDeadEnemysHandler _destroyDeadEnemy;
        public static void OnDestroyDeadEnemy()
        {
            if (_destroyDeadEnemy != null)
            {
                _destroyDeadEnemy();
            }
        }

        public delegate void ShowNextFloorButtonHandler();
        public static event ShowNextFloorButtonHandler _showNextFloorButton;
        /// <summary>
        /// floorNum only advances while someone listens. With floorTotal 3, the first two calls
        /// raise the button event (floorNum 1 and 2) and the third raises OnVictroy with
        /// victroyType.none (floorNum 3).
        /// </summary>
        public static void OnShowNextFloorButton()
        {
            if (_showNextFloorButton != null)
            {
                floorNum++;
                if (floorNum >= floorTotal)
                {
                    OnVictroy(victroyType.none);
                }
                else
                    _showNextFloorButton();
            }
        }

        public delegate void AutoFightHandler(bool isAuto);
        public static event AutoFightHandler _autoFight;
        public static void OnAutoFight(bool isAuto)
        {
            if (_autoFight != null)
            {
                _autoFight(isAuto);
            }
        }

        public delegate void VictroyHandler(victroyType type);
        public static event VictroyHandler _victroy;
        /// <summary>
        /// Listeners run before the progress update below, so they still see the old TargetLevel.
        /// Only victroyType.exp records progress; the none victory raised on the last floor does
        /// not.
        /// </summary>
        public static void OnVictroy(victroyType type)
        {
            if (_victroy != null)
            {
                _victroy(type);
            }
            if (type == victroyType.exp)
            {
                // Winning the unlocked level opens the next; an older level, or a tower, arena or
                // infinity level, leaves it as it is.
                if (Manager.TargetLevel == levelId)
                {
                    Manager.TargetLevel = levelId + 1;
                }
                // A negative star count is recorded as 0, e.g. -1 gives LevelClear(0).
                int myStar = 0;
                if (star < 0)
                {
                    myStar = 0;
                }
                else
                {
                    myStar = star;
                }
                levelInfo.LevelClear(myStar);
            }
        }

        #endregion

        #region ...Show Info...

        public delegate void ShowPlayerInfoHandler(CharacterLocalization localization, Characters character,PlayerProptery player, Vector3 pos);
        public static event ShowPlayerInfoHandler _showPlayerInfo;
        public static void OnShowPlayerInfo(CharacterLocalization localization, Characters character,PlayerProptery player, Vector3 pos)
        {
            if (_showPlayerInfo != null)
            { 
                _showPlayerInfo(localization,character,player,pos); 
            }
        }

        public delegate void ShowEnemyInfo(CharacterLocalization localization, Enemys enemy, Vector3 pos);
        public static event ShowEnemyInfo _showEnemyInfo;
        public static void OnShowEnemyInfo(CharacterLocalization localization, Enemys enemy, Vector3 pos)
        {
            if (_showEnemyInfo != null)
            {
                _showEnemyInfo(localization, enemy, pos);
            }
        }

        public delegate void ShowEnemySmallInfo(CharacterLocalization localization, Enemys enemy, Vector3 pos, bool isFinished);
        public static event ShowEnemySmallInfo _showEnemySmallInfo;
        public static void OnShowEnemySmallInfo(CharacterLocalization localization, Enemys enemy, Vector3 pos, bool isFinished)
        {
            if (_showEnemySmallInfo != null)
            {
                _showEnemySmallInfo(localization, enemy, pos, isFinished);
            }
        }


        #endregion

        #region ...Button...
        /// <summary>
        /// The button, help, potion and skill raisers below follow the same pattern: nothing
        /// happens when the event has no listeners.
        /// </summary>
        public delegate void OpenChestHandler();
        public static event OpenChestHandler _openChest;
        public static void OnOpenChest()
        {
            if (_openChest != null)
                _openChest();
        }

        public delegate void OpenPotionBagHandler(bool isOpen);
        public static event OpenPotionBagHandler _openPotionBag;
        public static void OnOpenPotionBag(bool isOpen)
        {
            if (_openPotionBag != null)
                _openPotionBag(isOpen);
        }

        public delegate void GameOverHandler();
        public static event GameOverHandler _gameOver;
        public static void OnGameOver()
        {
            if (_gameOver != null)
                _gameOver();
        }


        public delegate void ShowChestFinishedHandler();
        public static event ShowChestFinishedHandler _showChestFinished;
        public static void OnShowChestFinished()
        {
            if (_showChestFinished != null)
                _showChestFinished();
        }


        public delegate void ShowVictroyButtonFinishedHandler();
        public static event ShowVictroyButtonFinishedHandler _showVictroyButtonFinished;
        public static void OnShowVictroyButtonFinished()
        {
            if (_showVictroyButtonFinished != null)
                _showVictroyButtonFinished();
        }
        #endregion

        #region ...Help...

        public delegate void ShowPotionTipHandler();
        public static event ShowPotionTipHandler _showPotionTip;
        public static void OnShowPotionTip()
        {
            if (_showPotionTip != null)
            {
                _showPotionTip();
            }
        }

        #endregion

        #region ...SpPotion...

        public delegate void UseSpPotionHandler();
        public static event UseSpPotionHandler _useSpPotion;
        public static void OnUseSpPotion()
        {
            if(_useSpPotion != null)
            {
                _useSpPotion();
            }
        }
        #endregion

        #region ...ExtraSkillFinished...
        public delegate void ExtraSkillFinished();
        public static event ExtraSkillFinished _extraSkillFinished;
        public static void OnExtraSkillFinished()
        {
            if (_extraSkillFinished != null)
            {
                _extraSkillFinished();
            }
        }
        #endregion
    }

    public class Skills
    {
        #region ...Touch...

        /// <summary>
        /// player defaults to null, so callers may pass just the character; the null is forwarded
        /// to listeners as is.
        /// </summary>
        public delegate void TouchPlayerHandler(Characters character, PlayerProptery player = null);
        public static event TouchPlayerHandler _touchPlayer;
        public static void OnTouchPlayer(Characters character, PlayerProptery player =null)
        {
            if (_touchPlayer != null)
            {
                _touchPlayer(character,player);
            }
        }

        #endregion

        #region ...UseSkill...
        public delegate void UseSkillHandler();
        public static event UseSkillHandler _useSkill;
        public static void OnUseSkill()
        {
            if (_useSkill != null)
            {
                _useSkill();
            }
        }

        #endregion
    }
   
    #endregion
}
