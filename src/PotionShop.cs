/*
 * Potion shop panel, driven by PotionManager's open event. Opening activates every
 * PotionPartSwitch child, which makes them slide in, fades the background in, and refreshes the
 * capacity display. Close buttons raise the event with false, so the parts slide themselves out. A
 * second panel upgrades the potion capacity for diamonds.
 */
using UnityEngine;
using UnityEngine.UI;

public class PotionShop : MonoBehaviour
{

    public PotionPartSwitch[] parts;
    public Image backGround;
    /// <summary>
    /// The back ground02.
    /// </summary>
    public Image backGround02;
    /// <summary>
    /// The potion maximum.
    /// </summary>
    public GameObject potionMaximum;
    /// <summary>
    /// The potion maximum text.
    /// </summary>
    public Text potionMaximumText;
    public Text potionUpgradeText;
    public Slider potionMaximumSlider;
    public GameObject potionMaximumAddButton;


    void Awake()
    {
        // Inactive children are included so that parts hidden after a previous close are still
        // found.
        parts = GetComponentsInChildren<PotionPartSwitch>(true);
    }

    void OnEnable()
    {
        PotionManager._openPotionShop += Handle_openPotionShop;
    }



    void Handle_openPotionShop(bool open)
    {
        if (open)
        {
            OpenShop();
            PotionMaximumInfoRefresh();
        }
    }
    void OnDisable()
    {
        PotionManager._openPotionShop -= Handle_openPotionShop;
    }

    void OpenShop()
    {
        foreach (PotionPartSwitch part in parts)
        {
            part.gameObject.SetActive(true);
        }
        // A value of .75 here and 0 in the close buttons are the fade targets passed to
        // BackGroundSwitch.
        StartCoroutine(SlashTools.BackGroundSwitch(backGround, .75f));
    }

    /// <summary>
    /// Potions the maximum info refresh.
    /// </summary>
    void PotionMaximumInfoRefresh()
    {
        // The text shows level over maximum, for example "3/5".
        potionMaximumText.text = PlayerData.PotionMaximumLevel().ToString() + "/" + PlayerData.MaxPotionMaximum().ToString();
        // The float cast prevents integer division: 3/5 gives 0.6 here instead of 0.
        potionMaximumSlider.value = (float)PlayerData.PotionMaximumLevel() / PlayerData.MaxPotionMaximum();
        if (PlayerData.PotionMaximumLevel() >= PlayerData.MaxPotionMaximum())
        {
            // At maximum capacity the add button is hidden.
            potionMaximumAddButton.SetActive(false);
        }
    }

    public void CloseButton()
    {
        // Raising the event with false makes each enabled PotionPartSwitch slide out and
        // deactivate.
        PotionManager.OnOpenPotionShop(false);
        AudioManager.OnAudioPlay("BagClose", 1f, 1f, false, 0f);
        StartCoroutine(SlashTools.BackGroundSwitch(backGround, 0f));

    }

    public void PotionMaxButton()
    {
        potionMaximum.SetActive(true);
        potionUpgradeText.text = PlayerData.PotionMaximumUpgradePrice().ToString();
        StartCoroutine(SlashTools.BackGroundSwitch(backGround02, .75f));
        PotionManager.OnOpenPotionUpgrade(true);
        
    }

    public void PotionMaxCloseButton()
    {
        potionMaximum.SetActive(false);
        StartCoroutine(SlashTools.BackGroundSwitch(backGround02,0f));
        PotionManager.OnOpenPotionUpgrade(false);
    }

    /// <summary>
    /// Upgrades the potion maximum.
    /// </summary>
    public void PotionUpgradeButton()
    {
        // The price is read from PlayerData at the current level, before the level-up changes it.
        if (PlayerData.MyDiamonds >= PlayerData.PotionMaximumUpgradePrice())
        {
            PlayerData.SaveDiamonds(0, PlayerData.PotionMaximumUpgradePrice(), DiamondCost.UNKNOWN, null);
            PlayerData.PotionMaximumLevelUp();
            // Refreshing after the level-up updates the text and slider, and the panel closes
            // afterward.
            PotionMaximumInfoRefresh();
            PotionMaxCloseButton();
        }
        else
        {
			SmallTipsManager.OnShowNotEnoughGroup(ResourceType.Diamonds, true);
        }
    }
}
