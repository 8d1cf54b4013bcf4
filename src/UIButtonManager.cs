/*
 * Gates four menu buttons behind team levels. Each UIButtonInfo pairs a button with its unlock
 * level and type. OnEnable replaces each button's listeners with one that either shows a level tip
 * or calls the matching Settings panel method. Other code can use buttonClick, through the static
 * Instance, to press a button and go through the same check.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Serializable so the four entries can be set in the Inspector; buttonType chooses which Settings
/// action the listener runs.
/// </summary>
[Serializable]
public class UIButtonInfo {
    public GameObject selectButton;
    public Image icon;
    public int unLockLevel;
    public UIButtonEnum buttonType;
}

public class UIButtonManager : MonoBehaviour {
    public UIButtonInfo petButton;
    public UIButtonInfo infinityButton;
    public UIButtonInfo xunbaoButton;
    public UIButtonInfo tanxianButton;

    /// <summary>
    /// Set to the most recently enabled manager; nothing here clears it.
    /// </summary>
    public static UIButtonManager Instance;
    void OnEnable() {
        checkButton(petButton);
        checkButton(infinityButton);
        checkButton(xunbaoButton);
        checkButton(tanxianButton);
        Instance = this;
    }
    /// <summary>
    /// Invokes the button's onClick instead of calling Settings directly, so the unlock-level check
    /// still applies; an unmatched type does nothing.
    /// </summary>
    public void buttonClick(UIButtonEnum type) {
        if (type == UIButtonEnum.Infinity) {
            infinityButton.selectButton.GetComponent<Button>().onClick.Invoke();
        } else if (type == UIButtonEnum.Xunbao) {
            xunbaoButton.selectButton.GetComponent<Button>().onClick.Invoke();
        } else if (type == UIButtonEnum.Tanxian) {
            tanxianButton.selectButton.GetComponent<Button>().onClick.Invoke();
        } else if (type == UIButtonEnum.Pet) {
            petButton.selectButton.GetComponent<Button>().onClick.Invoke();
        }
    }
    void checkButton(UIButtonInfo buttonInfo) {
        Button selectButton = buttonInfo.selectButton.GetComponent<Button>();
        // Clearing first stops repeated OnEnable calls from stacking listeners, which would run
        // the action more than once per click.
        selectButton.onClick.RemoveAllListeners();
        selectButton.onClick.AddListener(() => {
            // The level is read at click time, so levelling up needs no rebind. With unLockLevel
            // 10 and team level 9, only the tip is shown.
            if (TeamLevelManager.getTeamLevel() < buttonInfo.unLockLevel) {
                UIButtonManagerTips.ShowTips("队伍等级达到" + buttonInfo.unLockLevel + "级开启");
            } else {
                if (buttonInfo.buttonType == UIButtonEnum.Pet) {
                    FindObjectOfType<Settings>().PetButton();
                } else if (buttonInfo.buttonType == UIButtonEnum.Infinity) {
                    FindObjectOfType<Settings>().InfinityBattleButton();
                } else if (buttonInfo.buttonType == UIButtonEnum.Xunbao) {
                    FindObjectOfType<Settings>().TreasurePanelButton();
                } else if (buttonInfo.buttonType == UIButtonEnum.Tanxian) {
                    FindObjectOfType<Settings>().towerPanelButton();
                }
            }

        });
    }
}
