/*
 * Runs the per-hero gift pack panel for four heroes, with one index shared by HeroKeys,
 * HeroWeapons, GiftDesc and the inspector button and info arrays. A hero's pack can be bought
 * while PlayerData.getHeroGiftStatus returns 0. Show moves the tabs of heroes whose packs are
 * still buyable into the top slots and activates one hero's info. The payment callback grants that
 * hero's contents, marks the pack bought and calls Show again, which closes the panel once nothing
 * is left. Static members decide when the panel opens on its own (on login, after a failed fight,
 * on a level-up flag, or after a buyable hero dies), using ShowPanelRuleStatus ints stored in
 * TactilePlayerData.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class HeroGfitManager : MonoBehaviour
{
    /// <summary>
    /// The order of this array sets the hero index used everywhere else, so HeroWeapons, GiftDesc
    /// and the inspector arrays must list heroes in the same order.
    /// </summary>
    public static string[] HeroKeys = new string[] { Characters.Warrior.ToString(), Characters.Mage.ToString(), Characters.Archer.ToString(), Characters.Assassin.ToString() };
    public static int[] HeroWeapons = new int[] { 1027, 1030, 1029, 1028 };
    public GameObject[] unSelectBtnGroup;
    public GameObject[] selectBtnGroup;
    public GameObject[] infoGroup;
    /// <summary>
    /// These Y values are indexed by visible slot, not by hero: slot i holds the i-th still-buyable
    /// hero in HeroKeys order.
    /// </summary>
    private int[] unSelectBtnY = new int[] { -50, -130, -210, -290 };
    private int[] selectBtnY = new int[] { -48, -133, -213, -291 };
    /// <summary>
    /// payCallBack reads this index to decide which hero is marked bought and which weapon is
    /// granted.
    /// </summary>
    private int curIndex = 0;
    public Text desc;
    public string[] GiftDesc = new string[] { "战士特惠大礼包", "法师特惠大礼包", "弓箭手特惠大礼包", "刺客特惠大礼包" };
    public GameObject[] light1;
    public GameObject[] light2;
    private float time = 0;
    private int index = 0;
    private float interval = 0.5f;
    /// <summary>
    /// Set by setPlayerDead and set back to -1 once ShowPanelWhenPlayerDead has used it. It is
    /// static, so it lasts beyond any one panel instance.
    /// </summary>
    private static int ShowPanelIndexWhenPlayerDead = -1;

    void Start()
    {

    }

    void OnEnable()
    {
        // Asks for the first hero's tab; Show falls back to the first buyable hero if that pack is
        // already bought.
        Show(0);
    }

    /// <summary>
    /// An index of -1 means "first buyable hero". Example: with hero 0 bought and heroes 1 and 2
    /// buyable, Show(0) sets index to -1. The loop hides hero 0's buttons, puts hero 1 at slot 0 (y
    /// -48/-50) and hero 2 at slot 1, and selects hero 1.
    /// </summary>
    public void Show(int index = -1)
    {
        // Closing here when every pack is bought also ensures the loop below finds a buyable hero,
        // so curIndex never stays -1.
        if (!canBuyHeroGift())
        {
            close();
            return;
        }
        if (index != -1)
        {
            if (PlayerData.getHeroGiftStatus(HeroKeys[index]) == 1)
            {
                index = -1;
            }
        }
        int i = 0;
        for (int j = 0; j < HeroKeys.Length; j++)
        {
            int k = PlayerData.getHeroGiftStatus(HeroKeys[j]);
            GameObject select = selectBtnGroup[j];
            GameObject unSelect = unSelectBtnGroup[j];

            // Buyable heroes are moved up into consecutive slots; heroes whose pack is bought have
            // both buttons hidden.
            if (k == 0)
            {
                RectTransform rt = select.GetComponent<RectTransform>();
                rt.anchoredPosition = new Vector2(rt.anchoredPosition.x, selectBtnY[i]);

                RectTransform urt = unSelect.GetComponent<RectTransform>();
                urt.anchoredPosition = new Vector2(urt.anchoredPosition.x, unSelectBtnY[i]);

                i++;
                if (index == -1)
                {
                    index = j;
                }
            }else
            {
                select.SetActive(false);
                unSelect.SetActive(false);
            }
        }

        curIndex = index;

        // Only the current hero gets its info panel and selected-state button turned on; every
        // other hero's selected button is turned off.
        for (int j = 0; j < infoGroup.Length; j++)
        {
            if (curIndex == j)
            {
                infoGroup[j].SetActive(true);
                selectBtnGroup[j].SetActive(true);
            }
            else
            {
                infoGroup[j].SetActive(false);
                selectBtnGroup[j].SetActive(false);
            }
        }

        desc.text = GiftDesc[curIndex];
    }

    public void close()
    {
        // Destroys the whole panel object, so showing it again needs a new instance from
        // UIController.
        MenuManager.OnSettings(false);
        Destroy(gameObject);
    }

    public void selectTab(int index)
    {
        Show(index);
    }


    public void buyItem()
    {
        SDKManager.getInstance().pay("heroGift", payCallBack);
    }

    /// <summary>
    /// Grants the contents of pack curIndex, then raises the icon event so shop icons can hide when
    /// no pack remains. It records the recharge, refreshes the recharge gift tips, and calls
    /// Show(-1) because the hero just bought can no longer be the current tab.
    /// </summary>
    public void payCallBack(string payId, PayStatus status, object data = null)
    {
        PlayerData.buyHeroGiftStatus(HeroKeys[curIndex]);
        DataRead.getInstance().AddResource(ItemType.Diamond, 1, 980);
        DataRead.getInstance().AddResource(ItemType.Gold, 1, 8888);
        DataRead.getInstance().AddResource(ItemType.Equip, 1503, 26);
        DataRead.getInstance().AddResource(ItemType.Equip, HeroWeapons[curIndex], 1);
        HeroGiftUiIconEffect.OnHeroGiftCantBuy();
        StoreGroup.OnRecharge(98);

        List<GiftId> itemList = new List<GiftId>();
        itemList.Add(GiftId.TotalRecharge);
        itemList.Add(GiftId.FirstRecharge);
        GiftTips.OnCheckGiftTips(itemList);
        Show(-1);
    }

    void Update()
    {
        // Every 0.5s the counter goes up and i switches between 0 and 1, so the [0] pair and the
        // [1] pair of lights take turns; each light array needs at least two entries.
        time += Time.deltaTime;
        if (time >= interval)
        {
            time = 0;
            index++;
            int i = index % 2;
            light1[0].SetActive(false);
            light1[1].SetActive(false);
            light2[0].SetActive(false);
            light2[1].SetActive(false);
            light1[i].SetActive(true);
            light2[i].SetActive(true);
        }
    }

    static void setShowHeroGiftWhenLoginPerDay(ShowPanelRuleStatus status)
    {
        TactilePlayerData.SetInt("ShowHeroGiftWhenLoginPerDay", (int)status);
    }

    /// <summary>
    /// A stored HasShow is never turned back into CanShow by this setter. Example: stored HasShow
    /// with CanShow passed in does nothing, while NotReachCondition passed in is written. The flag
    /// must therefore pass through NotReachCondition (as resetShowHeroRule does) before CanShow can
    /// take effect again.
    /// </summary>
    public static void setShowHeroGiftWhenFightFailPerDay(ShowPanelRuleStatus status)
    {
        if (getShowHeroGiftWhenFightFailPerDay() == (int)ShowPanelRuleStatus.HasShow
            && status == ShowPanelRuleStatus.CanShow)
        {
            return;
        }
        TactilePlayerData.SetInt("ShowHeroGiftWhenFightFailPerDay", (int)status);
    }

    public static void setShowHeroGiftWhenLevelUp5(ShowPanelRuleStatus status)
    {
        if (getShowHeroGiftWhenLevelUp5() == (int)ShowPanelRuleStatus.HasShow
            && status == ShowPanelRuleStatus.CanShow)
        {
            return;
        }
        TactilePlayerData.SetInt("ShowHeroGiftWhenLevelUp5", (int)status);
    }

    /// <summary>
    /// Defaults to NotReachCondition, so the level-up panel stays off until some caller stores
    /// CanShow.
    /// </summary>
    public static int getShowHeroGiftWhenLevelUp5()
    {
        return TactilePlayerData.GetInt("ShowHeroGiftWhenLevelUp5", (int)ShowPanelRuleStatus.NotReachCondition);
    }

    static int getShowHeroGiftWhenLoginPerDay()
    {
        // Defaults to CanShow, so the login panel can appear the first time, before any flag is
        // stored.
        return TactilePlayerData.GetInt("ShowHeroGiftWhenLoginPerDay", (int)ShowPanelRuleStatus.CanShow);
    }

    static int getShowHeroGiftWhenFightFailPerDay()
    {
        return TactilePlayerData.GetInt("ShowHeroGiftWhenFightFailPerDay", (int)ShowPanelRuleStatus.NotReachCondition);
    }

    /// <summary>
    /// Arms the login rule again and sends the fight-fail rule back to waiting. The level-up flag
    /// is left as it is, so that trigger fires at most once.
    /// </summary>
    public static void resetShowHeroRule()
    {
        setShowHeroGiftWhenLoginPerDay(ShowPanelRuleStatus.CanShow);
        setShowHeroGiftWhenFightFailPerDay(ShowPanelRuleStatus.NotReachCondition);
    }

    public static bool canBuyHeroGift()
    {
        foreach (string key in HeroKeys)
        {
            if (PlayerData.getHeroGiftStatus(key) == 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Requires a buyable pack and team level 5 or above. The flag is set to HasShow before the
    /// panel opens, so it shows at most once until resetShowHeroRule runs.
    /// </summary>
    public static bool ShowPanelWhenLogin()
    {
        if (!canBuyHeroGift() || TeamLevelManager.getTeamLevel() < 5)
        {
            return false;
        }
        if (getShowHeroGiftWhenLoginPerDay() == (int)ShowPanelRuleStatus.CanShow)
        {
            setShowHeroGiftWhenLoginPerDay(ShowPanelRuleStatus.HasShow);
            UIController.Instance.showHeroGiftCamera();
            return true;
        }

        return false;
    }

    public static bool ShowPanelWhenFightFail()
    {
        if (!canBuyHeroGift() || TeamLevelManager.getTeamLevel() < 5)
        {
            return false;
        }
        if (getShowHeroGiftWhenFightFailPerDay() == (int)ShowPanelRuleStatus.CanShow)
        {
            setShowHeroGiftWhenFightFailPerDay(ShowPanelRuleStatus.HasShow);
            UIController.Instance.showHeroGiftCamera();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Records the hero only while that hero's pack is buyable; an unknown key leaves the pending
    /// index as it was, and a later death replaces an earlier one.
    /// </summary>
    public static void setPlayerDead(string heroKey)
    {
        if (PlayerData.getHeroGiftStatus(heroKey) == 0)
        {
            for (int i = 0; i < HeroKeys.Length; i++)
            {
                if (HeroKeys[i] == heroKey)
                {
                    ShowPanelIndexWhenPlayerDead = i;
                    break;
                }
            }
        }
    }

    public static bool ShowPanelWhenPlayerDead()
    {
        if (!canBuyHeroGift())
        {
            return false;
        }

        if (ShowPanelIndexWhenPlayerDead != -1)
        {
            // showHeroGiftCamera returns the panel object, whose manager then switches to the dead
            // hero's tab; Show falls back if that pack was bought in the meantime.
            GameObject ui = UIController.Instance.showHeroGiftCamera();
            ui.GetComponent<HeroGfitManager>().Show(ShowPanelIndexWhenPlayerDead);
            ShowPanelIndexWhenPlayerDead = -1;
            return true;
        }
        return false;
    }

    public static bool ShowPanelWhenLevelUp5()
    {
        if (!canBuyHeroGift())
        {
            return false;
        }
        if (getShowHeroGiftWhenLevelUp5() == (int)ShowPanelRuleStatus.CanShow)
        {
            setShowHeroGiftWhenLevelUp5(ShowPanelRuleStatus.HasShow);
            UIController.Instance.showHeroGiftCamera();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Each check runs whether or not an earlier one already opened the panel.
    /// </summary>
    public static void ShowPanel()
    {
        ShowPanelWhenLogin();
        ShowPanelWhenLevelUp5();
        ShowPanelWhenFightFail();

    }
}
