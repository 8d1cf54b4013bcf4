/*
 * Shows the upgrade panel for one character skill, opened through MenuManager's skill-upgrade
 * event with a character and skill pair. RefreshData rebuilds every label and button state from a
 * new SkillData, so it can be run after any change. The panel is shown and hidden by tweening its
 * scale rather than by deactivating it. The upgrade button unlocks a locked skill and levels up an
 * unlocked one, and the default button marks the skill as the character's default.
 */
using UnityEngine;
using UnityEngine.UI;
using Holoville.HOTween;

/// <summary>
/// 技能升级界面
/// </summary>
public class SkillUpgrade : MonoBehaviour
{
    public Image backGround;

    public Text nameText;
    public Text levelText;
    public Text infoText;
    public Text nextInfoText;
    public Text skillStoneText;

    public GameObject upgradeButton;
    public GameObject skillStoneGroup;
    public GameObject upgradeText;
    public GameObject unlockText;
    public GameObject skillMaxText;
    public GameObject skillLock;
    public Image icon;

    public GameObject defaultIcon;
    public GameObject defaultButton;

    /// <summary>
    /// The character and skill last passed in by the event; every refresh and action below uses
    /// this pair.
    /// </summary>
    private Characters characters;
    private SkillType skillType;

    /// <summary>
    /// Starting at zero scale keeps the panel invisible until the first open tweens it to full
    /// size.
    /// </summary>
    void Awake()
    {
        transform.localScale = Vector3.zero;
    }

    void OnEnable()
    {
        MenuManager._skillUpgrade += Handle_skillUpgrade;
    }

    void Handle_skillUpgrade(Characters _characters, SkillType _skillType)
    {
        characters = _characters;
        skillType = _skillType;

        // Grows to full size over 0.3 seconds with an overshoot ease.
        HOTween.To(transform, 0.3f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutBack));
        StartCoroutine(SlashTools.BackGroundSwitch(backGround, 0.75f));
        RefreshData();
    }

    void OnDisable()
    {
        MenuManager._skillUpgrade -= Handle_skillUpgrade;
    }

    void RefreshData()
    {
        // A new SkillData is built each time so the panel reflects whatever was saved most
        // recently.
        SkillData upgrade = new SkillData(characters, skillType);
        nameText.text = upgrade.name;
        // The level is padded to two digits, so 3 shows as "Lv.03".
        levelText.text = "Lv." + upgrade.level.ToString("00");
        infoText.text = upgrade.info;
        nextInfoText.text = upgrade.nextInfo;
        skillStoneText.text = "x " + upgrade.cost;
        skillLock.SetActive(upgrade.isLock);
        SlashTools.SetSprite(icon, upgrade.spriteName);

		// The three branches decide the upgrade controls: the level cap hides them, the warrior's
		// Skill02 gets its own handling, and every other skill shows them.
		if (upgrade.level >= PlayerData.SkillLevelMax ())
        {
            upgradeButton.SetActive(false);
            skillStoneGroup.SetActive(false);
            skillMaxText.SetActive(true);
        }
        else
        //狂暴打击 先临时设置为永久解锁
        if (characters == Characters.Warrior && skillType == SkillType.Skill02)
        {
            // Once unlocked, this skill is shown as maxed with no upgrade controls.
            if (!upgrade.isLock)
            {
                upgradeButton.SetActive(false);
                skillStoneGroup.SetActive(false);
                skillMaxText.SetActive(true);
            }
            else
            {
                // While it is locked, only the max label is hidden; the button and stone group
                // keep whatever state they already had.
                skillMaxText.SetActive(false);
            }
        }
        else
       {
           upgradeButton.SetActive(true);
           skillStoneGroup.SetActive(true);
           skillMaxText.SetActive(false);
       }

        // A locked skill shows the unlock label in place of the upgrade label.
        if (upgrade.isLock)
        {
            upgradeText.SetActive(false);
            unlockText.SetActive(true);
        }
        else
        {
            upgradeText.SetActive(true);
            unlockText.SetActive(false);
        }

        // The skill enum is compared as an int against the stored default for the character.
        if ((int)skillType == PlayerData.DefaultSkill(characters))
        {
            defaultIcon.SetActive(true);
            defaultButton.SetActive(false);
        }
        else
        {
            defaultIcon.SetActive(false);
            defaultButton.SetActive(true);
        }

        // This check must come after the default block: a locked skill can never offer the default
        // button.
        if (upgrade.isLock)
        {
            defaultButton.SetActive(false);
        }
    }

    public void CloseButton()
    {
        // Only scales the panel to zero with a back-in ease; the GameObject stays active.
        HOTween.To(transform, 0.3f, new TweenParms().Prop("localScale", Vector3.zero).Ease(EaseType.EaseInBack));
        StartCoroutine(SlashTools.BackGroundSwitch(backGround, 0f));
        MenuManager.OnSkillUpgradeFinished();
        AudioManager.OnAudioPlay("Button01", 1, 1, false, 0.0f);
    }

    public void UpgradeButton()
    {
        // Decides between UnLock and LevelUp on the current saved state, then refreshes from what
        // was saved.
        SkillData upgrade = new SkillData(characters, skillType);

        if (upgrade.isLock)
        {
            upgrade.UnLock(characters, skillType);
        }
        else
        {
            upgrade.LevelUp(characters, skillType);
        }

        RefreshData();
        AudioManager.OnAudioPlay("CharacterButton", 1, 3, false, 0f);

        HelpManager.OnPlayerSkillUpgradeClick();
    }
    /// <summary>
    /// Toggles the two default controls directly instead of running a full refresh.
    /// </summary>
    public void DefaultButton()
    {
        PlayerData.SetDefaultSkill(characters, skillType);
        defaultIcon.SetActive(true);
        defaultButton.SetActive(false);
        AudioManager.OnAudioPlay("Button01", 1, 1, false, 0.0f);
    }
}
