/*
 * Runs the player info screen on its own camera, with three tabs (info, skills, equipment);
 * equipment is open by default. Each tab button, and the button that returns to the character hub,
 * is blocked during tutorial steps 2 to 5 unless the tutorial is cancelled, which keeps the player
 * on the screen each step needs.
 */
using UnityEngine;

public class MyPlayerSettings : MonoBehaviour
{

    public GameObject playerGroup;
    public GameObject playerInfos;
    public GameObject backGround;

    public GameObject characterInfo;
    public GameObject characterSkill;
    public GameObject characterEquip;

    public Transform switchGroup;
    public Transform itemSwitchGroup;

    public Transform displayRoot;


    public PlayerSmallInfoSwitch playerSmallInfo;
    public PlayerClassSwitch playerClassSwitch;

    public GameObject invertorySelect;
    public GameObject skillsSelect;
    public GameObject characterSelect;

    /// <summary>
    /// Item buttons that SwitchItemButton moves between the start and target heights; Start reads
    /// both heights from the first button.
    /// </summary>
    public Transform[] buttons;
    float buttonStartY;
    float buttonTargetPosY;


    public Color activateColor;
    public Color disableColor;

    Camera camera;

    /// <summary>
    /// The equipment tab and its selector open by default, and the other two stay hidden.
    /// </summary>
    void Awake()
    {
        camera = GetComponent<Camera>();
        characterInfo.SetActive(false);
        characterSkill.SetActive(false);
        characterEquip.SetActive(true);
        invertorySelect.SetActive(true);
        skillsSelect.SetActive(false);
        characterSelect.SetActive(false);
    }

    void Start()
    {
        buttonStartY = buttons[0].localPosition.y;
        buttonTargetPosY = buttonStartY;
    }

    void OnEnable()
    {
        // Both handlers are empty, so these subscriptions have no effect beyond registering them.
        MenuManager._playerSet += Handle_playerSet;
        MenuManager._playerSelector += Handle_playerSelector;
    }

    void Handle_playerSelector(bool isOpen)
    {
    }

    void Handle_playerSet(bool isOpen)
    {
    }

    void OnDisable()
    {
        MenuManager._playerSet -= Handle_playerSet;
        MenuManager._playerSelector -= Handle_playerSelector;
    }
    //切换角色界面
    void SwitchPlayerSet(bool isOpen)
    {
        // Depth 2 draws this camera over the others, and -1 puts it behind them along with hiding
        // the info panel.
        if (isOpen)
        {
            camera.depth = 2;
            playerInfos.SetActive(true);
        }
        else
        {
            camera.depth = -1;
            playerInfos.SetActive(false);
        }
    }


    public void CharacterButton(bool isTest)
    {
        // Each tutorial level keeps the player here until that level's task is done: equipping at
        // 2, the skill stone tip at 3, levelling up at 4, and unlocking a player at 5.
        if (Manager.TargetLevel == 2 && HelpManager.HasFinishedEquip == 0 && !SlashTools.cancelTutorial)
            return;
        if (Manager.TargetLevel == 3 && !HelpManager.HasFinishedSkillStoneTip() && !SlashTools.cancelTutorial)
            return;
        if (Manager.TargetLevel == 4 && HelpManager.HasFinishedLevelUp == 0 && !SlashTools.cancelTutorial)
            return;
        if (Manager.TargetLevel == 5 && HelpManager.HasUnlockPlayer == 0 && !SlashTools.cancelTutorial)
            return;
        UIController.Instance.closePlayerInfoCamera();
        UIController.Instance.showPlayerSelectCamera();
        UIController.Instance.showUICamera();
        AudioManager.OnAudioPlay("Button01");
        MenuManager.OnShowHub(isTest);

    }

    public void InfoButton()
    {
        // Info is blocked at tutorial levels 2, 3 and 5, Skill at 2, 4 and 5, and Equip at 3, 4
        // and 5. So level 2 allows only Equip, level 3 only Skill, level 4 only Info, and level 5
        // none.
        if (Manager.TargetLevel == 2 || Manager.TargetLevel == 3 || Manager.TargetLevel == 5)
        {
            if (!SlashTools.cancelTutorial)
            {
                return;
            }
        }
        characterInfo.SetActive(true);
        characterSkill.SetActive(false);
        characterEquip.SetActive(false);
        AudioManager.OnAudioPlay("BagOpen", 1, 1.5f);
        invertorySelect.SetActive(false);
        skillsSelect.SetActive(false);
        characterSelect.SetActive(true);
        MenuManager.OnPlayerInfoButtonClick();

    }

    public void SkillButton()
    {
        if (Manager.TargetLevel == 2 || Manager.TargetLevel == 4 || Manager.TargetLevel == 5)
        {
            if (!SlashTools.cancelTutorial)
            {
                return;
            }
        }
        characterInfo.SetActive(false);
        characterSkill.SetActive(true);
        characterEquip.SetActive(false);
        AudioManager.OnAudioPlay("BagOpen", 1, 1.5f);
        invertorySelect.SetActive(false);
        skillsSelect.SetActive(true);
        characterSelect.SetActive(false);
        HelpManager.OnPlayerSkillButtonClick();

    }

    public void EquipButton()
    {
        if (Manager.TargetLevel == 3 || Manager.TargetLevel == 4 || Manager.TargetLevel == 5)
        {
            if (!SlashTools.cancelTutorial)
            {
                return;
            }
        }
        characterInfo.SetActive(false);
        characterSkill.SetActive(false);
        characterEquip.SetActive(true);
        AudioManager.OnAudioPlay("BagOpen", 1, 1.5f);
        invertorySelect.SetActive(true);
        skillsSelect.SetActive(false);
        characterSelect.SetActive(false);

    }

    void SwitchItemButton(string name)
    {
        foreach (Transform trans in buttons)
        {
            // Matches by substring of the Transform's string form, which includes the object's
            // name, so one name can match several buttons.
            if (trans.ToString().Contains(name))
            {
                trans.localPosition = new Vector3(trans.localPosition.x, buttonTargetPosY, trans.localPosition.z);
            }
            else
            {
                trans.localPosition = new Vector3(trans.localPosition.x, buttonStartY, trans.localPosition.z);
            }
        }
    }

}
