/*
 * Lets town and menu screens signal each other without holding references. A component adds its
 * handler to a static event in OnEnable and removes it in OnDisable, as PlayerSmallInfoSwitch
 * does, and any code raises the event through the matching On method. Because the events are
 * static, they outlive scenes and objects, so a handler that is never removed keeps being called.
 * Handlers run in the order they were added, and an exception in one skips the rest. The null
 * check before each call is needed because invoking an event with no handlers throws a
 * NullReferenceException.
 */
using UnityEngine;
using System;

/// <summary>
/// Static event hub of the town and menu screens. Each event's On method calls its subscribers only
/// when there are some.
/// </summary>
public class MenuManager
{
    #region ...player selector and set-up...
    /// <summary>
    /// Like the other isOpen events, the flag goes to the handlers as given; nothing here records
    /// whether the selector is open, so two calls with true reach every handler twice.
    /// </summary>
    public delegate void PlayerSelector(bool isOpen);
    public static event PlayerSelector _playerSelector;
    public static void OnPlayerSelector(bool isOpen)
    {
        if (_playerSelector != null)
        {
            _playerSelector(isOpen);
        }
    }

    public delegate void PlayerSet(bool isOpen);
    public static event PlayerSet _playerSet;
    public static void OnPlayerSet(bool isOpen)
    {
        if (_playerSet != null)
        {
            _playerSet(isOpen);
        }
    }

    /// <summary>
    /// This event has no On method, and C# lets only MenuManager itself invoke it; other classes
    /// can only add or remove handlers.
    /// </summary>
    public delegate void PlayerSetUp(string characterName);
    // PlayerCreatorTrigger listens; nothing in the project raises it.
    public static event PlayerSetUp _playerSetUp;

    public delegate void SetPlayerToBattle();
    public static event SetPlayerToBattle _setPlayerToBattle;
    public static void OnSetPlayerToBattle()
    {
        if (_setPlayerToBattle != null)
        {
            _setPlayerToBattle();
        }
    }

    /// <summary>
    /// PlayerSmallInfoSwitch takes the Players given here as its shown hero and ignores the
    /// localization.
    /// </summary>
    public delegate void PlayerSwitchHandler(Players player, CharacterLocalization localization);
    public static event PlayerSwitchHandler _playerSwitch;
    public static void OnPlayerSwitch(Players player, CharacterLocalization localization)
    {
        if (_playerSwitch != null)
        {
            _playerSwitch(player, localization);
        }
    }

    public delegate void PlayerInfoButtonClickHandler();
    public static event PlayerInfoButtonClickHandler _playerInfoButtonClick;
    public static void OnPlayerInfoButtonClick()
    {
        if (_playerInfoButtonClick != null)
        {
            _playerInfoButtonClick();
        }
    }

    /// <summary>
    /// PlayerSmallInfoSwitch raises this after a stat point is spent, right before _refreshData for
    /// the same hero.
    /// </summary>
    public delegate void AddStatsHandler();
    public static event AddStatsHandler _addStats;
    public static void OnAddStats()
    {
        if (_addStats != null)
        {
            _addStats();
        }
    }

    /// <summary>
    /// Handlers compare the given Players with their own, as PlayerSmallInfoSwitch does by
    /// reference, so one call redraws only the views of that hero.
    /// </summary>
    public delegate void RefreshDataHandler(Players player);
    public static event RefreshDataHandler _refreshData;
    public static void OnRefreshData(Players player)
    {
        if (_refreshData != null)
        {
            _refreshData(player);
        }
    }

    public delegate void ShowHub(bool isOpen);
    public static event ShowHub _showHub;
    public static void OnShowHub(bool isOpen)
    {
        if (_showHub != null)
        {
            _showHub(isOpen);
        }
    }
    #endregion

    #region ...level info and difficulty...
    /// <summary>
    /// The LevelInfos is passed on unchanged; _levelInfoClose is a separate event, so closing must
    /// be raised on its own.
    /// </summary>
    public delegate void LevelInfoHandlder(LevelInfos info);
    public static event LevelInfoHandlder _levelInfo;
    public static void OnLevelInfo(LevelInfos info)
    {
        if (_levelInfo != null)
        {
            _levelInfo(info);
        }
    }

    public delegate void LevelInfoCloseHandler();
    public static event LevelInfoCloseHandler _levelInfoClose;
    public static void OnLevelInfoClose()
    {
        if (_levelInfoClose != null)
        {
            _levelInfoClose();
        }
    }

    public delegate void OpenLevel();
    public static event OpenLevel _openLevel;
    public static void OnOpenLevel()
    {
        if (_openLevel != null)
        {
            _openLevel();
        }
    }

    public delegate void DifficultyHandler(bool isOpen);
    public static event DifficultyHandler _difficulty;
    public static void OnDifficulty(bool isOpen)
    {
        if (_difficulty != null)
        {
            _difficulty(isOpen);
        }
    }

    public delegate void ToBattleButtonHandler();
    public static event ToBattleButtonHandler _toBattleButton;
    public static void OnToBattleButtonClick()
    {
        if (_toBattleButton != null)
        {
            _toBattleButton();
        }
    }

    public delegate void InfinityBattleHandler(bool isShow);
    public static event InfinityBattleHandler _infinityBattleHandler;
    public static void OnInfinityBattle(bool isShow)
    {
        if (_infinityBattleHandler != null)
        {
            _infinityBattleHandler(isShow);
        }
    }
    #endregion

    #region ...settings and store...
    public delegate void SettingHandler(bool isOpen);
    public static event SettingHandler _settings;
    public static void OnSettings(bool isOpen)
    {
        if (_settings != null)
        {
            _settings(isOpen);
        }
    }

    public delegate void StoreHandler(bool isOpen, bool isDiamondBtn, Action callback);
    public static event StoreHandler _store;
    public delegate void StoreOpenHandler(bool isOpen);
    public static event StoreOpenHandler _storeOpen;
    /// <summary>
    /// An open brings the tab and the close callback (the store screen closes itself and then
    /// runs the callback); _store and _storeOpen listeners learn both.
    /// </summary>
    public static void OnStore(bool isOpen, bool isDiamondBtn, Action callback = null)
    {
        // _store always runs before _storeOpen, so the screen that handles the request has acted
        // before the plain open and close handlers hear of it; callback stays null when it is left
        // out.
        if (_store != null)
        {
            _store(isOpen, isDiamondBtn, callback);
        }
        if (_storeOpen != null)
        {
            _storeOpen(isOpen);
        }
    }

    public delegate void ExtraGroupHandler(bool isOpen);
    public static event ExtraGroupHandler _extraGroup;
    public static void OnExtraGroup(bool isOpen)
    {
        if (_extraGroup != null)
        {
            _extraGroup(isOpen);
        }
    }

    public delegate void OpenPackageHandler(int id);
    public static event OpenPackageHandler _openPackage;
    public static void OnOpenPackage(int id)
    {
        if (_openPackage != null)
        {
            _openPackage(id);
        }
    }

    public delegate void PurchaseNewBiePackageHandler();
    public static event PurchaseNewBiePackageHandler _purchaseNewBiePackage;
    public static void OnPurchaseNewBiePackage()
    {
        if (_purchaseNewBiePackage != null)
        {
            _purchaseNewBiePackage();
        }
    }

    /// <summary>
    /// This event carries no arguments, so a handler learns only that a refresh was asked for, not
    /// which count changed.
    /// </summary>
    public delegate void RefreshCountHandler();
    public static event RefreshCountHandler _refreshCount;
    public static void OnRefreshCount()
    {
        if (_refreshCount != null)
        {
            _refreshCount();
        }
    }
    #endregion

    #region ...skills, unlock, upgrade...
    /// <summary>
    /// _skillUpgradeFinished is a separate event, so the end of an upgrade reaches its handlers
    /// only when someone raises it.
    /// </summary>
    public delegate void SkillUpgrade(Characters _characters, SkillType _skillType);
    public static event SkillUpgrade _skillUpgrade;
    public static void OnSkillUpgrade(Characters _characters, SkillType _skillType)
    {
        if (_skillUpgrade != null)
        {
            _skillUpgrade(_characters, _skillType);
        }
    }

    public delegate void SkillUpgradeFinished();
    public static event SkillUpgradeFinished _skillUpgradeFinished;
    public static void OnSkillUpgradeFinished()
    {
        if (_skillUpgradeFinished != null)
        {
            _skillUpgradeFinished();
        }
    }

    /// <summary>
    /// PlayerSmallInfoSwitch opens its diamond reset prompt only for true; raising this with false
    /// does nothing there.
    /// </summary>
    public delegate void ResetSpHandler(bool isOpen);
    public static event ResetSpHandler _resetSp;
    public static void OnResetSp(bool isOpen)
    {
        if (_resetSp != null)
        {
            _resetSp(isOpen);
        }
    }

    /// <summary>
    /// PlayerSmallInfoSwitch raises this when its unlock prompt opens, before any answer. It raises
    /// _unlockPlayerFinished only after SaveCoins and UnlockPlayer have run.
    /// </summary>
    public delegate void UnlockPlayerHandler(Players player);
    public static event UnlockPlayerHandler _unlockPlayer;
    public static void OnUnlockPlayer(Players player)
    {
        if (_unlockPlayer != null)
        {
            _unlockPlayer(player);
        }
    }

    public delegate void UnlockPlayerFinished(Players player);
    public static event UnlockPlayerFinished _unlockPlayerFinished;
    public static void OnUnlockPlayerFinished(Players player)
    {
        if (_unlockPlayerFinished != null)
        {
            _unlockPlayerFinished(player);
        }
    }

    public delegate void ShowUpgradeHandler(bool isOpen);
    public static event ShowUpgradeHandler _showUpgrade;
    public static void OnShowUpgrade(bool isOpen)
    {
        if (_showUpgrade != null)
        {
            _showUpgrade(isOpen);
        }
    }

    /// <summary>
    /// isTap is passed on as given, like the isOpen flags.
    /// </summary>
    public delegate void TapEquipHandler(bool isTap);
    public static event TapEquipHandler _tapEquip;
    public static void OnTapEquip(bool isTap)
    {
        if (_tapEquip != null)
        {
            _tapEquip(isTap);
        }
    }
    #endregion
}
