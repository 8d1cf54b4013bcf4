/*
 * Reports gameplay analytics by calling methods named userEvent, login, levelUp, startLevel and
 * endLevel on the current Android Unity activity. Most events are one comma-separated string that
 * starts with getDefaultParam's prefix and grows through appendKV. Cost events also pass through
 * buildExtraParam and appendResource, which add wallet buckets and action details. The first-time
 * events keep a stored "1" flag per key, so each reports at most once for the saved data. levelUp
 * compares against the level last sent. Every public method catches and discards any exception, so
 * a failed report never reaches the caller.
 */
using System;
using System.Text;
using UnityEngine;

public class AnalyseUtil  {

    /// <summary>
    /// Team level last sent to the activity. login sets it, and levelUp sends only when the current
    /// level differs. It holds 0 until login runs.
    /// </summary>
    private static int lastUploadLevel = 0;
    /// <summary>
    /// Ascending bucket bounds for appendResource. Each adjacent pair forms a half-open range [low,
    /// high) and the last entry is open-ended, so the values must stay sorted.
    /// </summary>
    private static int[] goldInterval = {0, 1000, 5000, 10000, 30000, 50000, 100000};
    private static int[] diamondInterval = {0, 50, 100, 500, 1000, 2000, 5000};

    /// <summary>
    /// Sends firstNoEnergy once. The flag is written only after the activity call returns, so if
    /// the call throws, the flag stays unset and the next call tries again. The four firstOpen
    /// methods below follow the same pattern with their own keys.
    /// </summary>
    public static void firstNoEnergy()
    {
        try
        {
            string key = "firstNoEnergy";
            // getValue returns "-1" for a missing key, so any value other than "1" counts as not
            // yet sent.
            if (getValue(key) != "1")
            {
                string param = getDefaultParam(key);
                using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                using (AndroidJavaObject activity = cls.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    activity.Call("userEvent", param);
                }
                setValue(key, "1");
            }
        }
        catch (Exception ex)
        {
        }
    }

    public static void firstOpenEquipUpgrade()
    {
        try
        {
            string key = "firstOpenEquipUpgrade";
            if (getValue(key) != "1")
            {
                string param = getDefaultParam(key);
                using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                using (AndroidJavaObject activity = cls.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    activity.Call("userEvent", param);
                }
                setValue(key, "1");
            }
        }
        catch (Exception ex)
        {
        }
    }

    public static void firstOpenDiamondShop()
    {
        try
        {
            string key = "firstOpenDiamondShop";
            if (getValue(key) != "1")
            {
                string param = getDefaultParam(key);
                using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                using (AndroidJavaObject activity = cls.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    activity.Call("userEvent", param);
                }
                setValue(key, "1");
            }
        }
        catch (Exception ex)
        {
        }
    }

    public static void firstOpenGiftPanel()
    {
        try
        {
            string key = "firstOpenGiftPanel";
            if (getValue(key) != "1")
            {
                string param = getDefaultParam(key);
                using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                using (AndroidJavaObject activity = cls.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    activity.Call("userEvent", param);
                }
                setValue(key, "1");
            }
        }
        catch (Exception ex)
        {
        }
    }

    public static void firstOpenPetPanel()
    {
        try
        {
            string key = "firstOpenPetPanel";
            if (getValue(key) != "1")
            {
                string param = getDefaultParam(key);
                using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                using (AndroidJavaObject activity = cls.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    activity.Call("userEvent", param);
                }
                setValue(key, "1");
            }
        }
        catch (Exception ex)
        {
        }
    }

    public static void login()
    {
        try
        {
            // The level is stored before sending, so a later levelUp at the same level is skipped
            // even if this call throws.
            lastUploadLevel = TeamLevelManager.getTeamLevel();
            using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject activity = cls.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("login", lastUploadLevel.ToString());
            }
        }
        catch (Exception ex)
        {
        }
    }

    public static void levelUp()
    {
        try
        {
            // Example: if login sent 4, levelUp at level 4 returns early. At level 5 it stores and
            // sends "5", and a second call at 5 is skipped.
            if (lastUploadLevel == TeamLevelManager.getTeamLevel())
            {
                return;
            }
            else
            {
                lastUploadLevel = TeamLevelManager.getTeamLevel();
                using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                using (AndroidJavaObject activity = cls.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    activity.Call("levelUp", lastUploadLevel.ToString());
                }
            }
        }
        catch (Exception ex)
        {
        }
    }

    public static void startLevel(string levelId)
    {
        try
        {
            using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject activity = cls.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("startLevel", levelId);
            }
        }
        catch (Exception ex)
        {
        }
    }


    public static void endLevel(string levelId, bool isPass)
    {
        try
        {
            // bool.ToString yields "True" or "False", so a failed level "12" is sent as
            // "12-False".
            string param = levelId + "-" + isPass.ToString();
            using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject activity = cls.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("endLevel", param);
            }
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// Example: 500 gold on UpgradeEquip "E3", with team level 5, pass 12, 1200 gold and 60
    /// diamonds, gives
    /// "goldCost:level-5,pass-12,cost-500,gold-1200,goldInterval-1000-5000,diamond-60,diamondInterval-50-100,UpgradeEquip:eId-E3".
    /// The cost precedes the wallet fields because appendKV only appends.
    /// </summary>
    public static void goldCost(int number, GoldCost action, string extraParam)
    {
        try
        {
            string key = "goldCost";
            string param = getDefaultParam(key);
            param = appendKV(param, "cost", number.ToString());
            param = buildExtraParam(param, action, extraParam);
            using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject activity = cls.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("userEvent", param);
            }
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// Adds the wallet fields first, then action-specific keys prefixed with the enum name. Actions
    /// without a case add nothing more. This overload is chosen over the DiamondCost one by the
    /// action's type.
    /// </summary>
    private static string buildExtraParam(string param, GoldCost action, string extraParam)
    {
        param = appendResource(param);
        switch (action)
        {
            case GoldCost.UpgradeSkill:
                // extraParam must be "character-skill", and skill is appended before character.
                // With no '-' the strs[1] read throws, and the caller's catch drops the whole
                // event.
                string[] strs = extraParam.Split('-');
                string character = strs[0];
                string skill = strs[1];
                param = appendKV(param, action.ToString() + ":skill", skill);
                param = appendKV(param, action.ToString() + ":character", character);
                break;
            case GoldCost.UpgradeEquip:
                param = appendKV(param, action.ToString() + ":eId", extraParam);
                break;
            case GoldCost.UnlockCharacter:
                param = appendKV(param, action.ToString() + ":character", extraParam);
                break;
            case GoldCost.UpgradePet:
                param = appendKV(param, action.ToString() + ":pet", extraParam);
                break;
            default:
                break;
        }
        return param;
    }

    /// <summary>
    /// Same layout as goldCost under the diamondCost key. DiamondCost actions are handled by the
    /// matching buildExtraParam overload.
    /// </summary>
    public static void diamondCost(int number, DiamondCost action, string extraParam)
    {
        try
        {
            string key = "diamondCost";
            string param = getDefaultParam(key);
            param = appendKV(param, "cost", number.ToString());
            param = buildExtraParam(param, action, extraParam);
            using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject activity = cls.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("userEvent", param);
            }
        }
        catch (Exception ex)
        {
        }
    }

    private static string buildExtraParam(string param, DiamondCost action, string extraParam)
    {
        param = appendResource(param);
        switch (action)
        {
            case DiamondCost.BuyItem:
                param = appendKV(param, action.ToString() + ":itemId", extraParam);
                break;
            case DiamondCost.UpgradePet:
                param = appendKV(param, action.ToString() + ":pet", extraParam);
                break;
            case DiamondCost.UpgradeSkill:
                // Same "character-skill" split as the gold overload. A missing '-' throws and the
                // event is dropped.
                string[] strs = extraParam.Split('-');
                string character = strs[0];
                string skill = strs[1];
                param = appendKV(param, action.ToString() + ":skill", skill);
                param = appendKV(param, action.ToString() + ":character", character);
                break;
            default:
                break;
        }
        return param; 
    }

     /// <summary>
     /// Adds curLevel from Manager.levelInfo. If that is null the access throws and the event is
     /// not sent.
     /// </summary>
     public static void useSkill(string character, string skill)
    {
        try
        {
            string key = "useSkill";
            string param = getDefaultParam(key);
            param = appendKV(param, "character", character);
            param = appendKV(param, "skill", skill);
            param = appendKV(param, "curLevel", Manager.levelInfo.levelID.ToString());
            using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject activity = cls.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("userEvent", param);
            }
        }
        catch (Exception ex)
        {
        }
    }

    private static string getDefaultParam(string key)
    {
        // Prefix shared by every userEvent, "key:level-<teamLevel>,pass-<getDifficultyPassMaxLevel
        // for Normal>", for example "useSkill:level-5,pass-12".
        int teamLevel = TeamLevelManager.teamLevel;
        int passLevel = DataRead.getInstance().getPassDataManager().getDifficultyPassMaxLevel((int)MapDifficulty.Normal);
        return key + ":level-" + teamLevel + ",pass-" + passLevel;
    }

    private static string appendKV(string text, string key, string value)
    {
        // Returns a new string rather than changing the argument, so every caller reassigns param.
        text = text + "," + key + "-" + value;
        return text;
    }

    private static string appendResource(string param)
    {
        string goldInterval = string.Empty;
        // Trace for 1200 gold: i=0 fails the 0 to 1000 range, and i=1 matches 1000 <= 1200 < 5000,
        // giving "1000-5000". For 150000 no pair matches, and the last index gives "100000+".
        int gold = PlayerData.MyCoins;
        for (int i = 0; i < AnalyseUtil.goldInterval.Length; i ++)
        {
            if (i != AnalyseUtil.goldInterval.Length - 1)
            {
                if (gold >= AnalyseUtil.goldInterval[i] && gold < AnalyseUtil.goldInterval[i + 1])
                {
                    goldInterval = AnalyseUtil.goldInterval[i] + "-" + AnalyseUtil.goldInterval[i + 1];
                    break;
                }
            }
            else
            {
                goldInterval = AnalyseUtil.goldInterval[i] + "+";
                break;
            }
        }
        
        param = appendKV(param, "gold", gold.ToString());
        param = appendKV(param, "goldInterval", goldInterval);

        string diamondInterval = string.Empty;
        // Same bucketing for diamonds: 60 gives "50-100", and 5000 or more gives "5000+".
        int diamond = PlayerData.MyDiamonds;
        for (int i = 0; i < AnalyseUtil.diamondInterval.Length; i++)
        {
            if (i != AnalyseUtil.diamondInterval.Length - 1)
            {
                if (diamond >= AnalyseUtil.diamondInterval[i] && diamond < AnalyseUtil.diamondInterval[i + 1])
                {
                    diamondInterval = AnalyseUtil.diamondInterval[i] + "-" + AnalyseUtil.diamondInterval[i + 1];
                    break;
                }
            }
            else
            {
                diamondInterval = AnalyseUtil.diamondInterval[i] + "+";
                break;
            }
        }
        param = appendKV(param, "diamond", diamond.ToString());
        param = appendKV(param, "diamondInterval", diamondInterval);
        return param;
    }

    /// <summary>
    /// Reads a first-time flag from TactilePlayerData, with "-1" for a missing key.
    /// </summary>
    private static string getValue(string key)
    {
        return TactilePlayerData.GetString(key, "-1");
    }

    private static void setValue(string key, string value)
    {
         TactilePlayerData.SetString(key, value);
    }
}
