/*
 * Runs the level-5 tutorial that leads the player through unlocking a character and returning to
 * the map. Start grants 2000 coins once and picks the first step from HelpManager flags;
 * afterwards each menu event hides the pointer hand and its group, then after a short Invoke delay
 * places hand1 on the next target and starts it looping: playerInfo, then rightButton,
 * unlockButton, confirmOk, backButton and finally toMap. Every handler does nothing while
 * SlashTools.cancelTutorial is set, and the handlers are attached in OnEnable and detached in
 * OnDisable.
 */
using UnityEngine;
using System.Collections;

public class UnlockPlayerTip : MonoBehaviour
{
    public GameObject group;
    public GameObject hand1;
    /// <summary>
    /// Saved by unlockConfirm and put back by Handle_unlockPlayerFinished, so the confirm step must
    /// come first or the button is moved to the zero vector.
    /// </summary>
    Vector3 cofirmOldPos;
	void Start () 
    {
        if (Manager.TargetLevel == 5 && !SlashTools.cancelTutorial)
        {
            // The persisted GetUnlockPlayerCoins flag limits the 2000-coin grant to a single time.
            if (TactilePlayerData.GetInt("GetUnlockPlayerCoins") == 0)
            {
                PlayerData.SaveCoins(2000);
                TactilePlayerData.SetInt("GetUnlockPlayerCoins", 1);
            }
            if (HelpManager.HasUnlockPlayer == 0)
            {
                Invoke("DisableButtons", 0.1f);
            }
            // With both flags already set, the guide resumes at the map button.
            if (HelpManager.HasUnlockPlayer != 0 && HelpManager.HasPlayerToBattle != 0)
            {
                Invoke("toMap", 0.1f);
            }
        }
        else
        {
            gameObject.SetActive(false);
            // Only levels below 5 can reach this inner branch, since level 5 with the tutorial on
            // takes the first branch.
            if (Manager.TargetLevel <= 5 && !SlashTools.cancelTutorial)
            {
                TipTargetManager targetManager = TipTargetManager.getTipTargetManager("UICamera");
                if (targetManager != null)
                {
                    targetManager.SetTargetActive("shop", false);
                    targetManager.SetTargetActive("pet", false);
                    targetManager.SetTargetActive("sign", false);
                    targetManager.SetTargetActive("gift", false);
                }
            }
        }
	}

    /// <summary>
    /// Points at the player-info button from 140 local units above it; locating "playerInfo" also
    /// shows the background mask.
    /// </summary>
    void DisableButtons()
    {
        group.SetActive(true);
        hand1.SetActive(true);
        TipTargetManager targetManager = TipTargetManager.getTipTargetManager("UICamera");
        targetManager.objToTargetPostion(hand1, "playerInfo");
        hand1.transform.localPosition += new Vector3(0, 140f, 0);
        HelpManager.TipMoveLoop(hand1.transform, -0.5f);
    }

    void OnEnable()
    {
        // Unity runs OnEnable before Start, so these handlers are attached even when Start then
        // deactivates the object, and OnDisable detaches them again.
        MenuManager._playerSelector += new MenuManager.PlayerSelector(Handle_playerSelector);
        MenuManager._playerSet += new MenuManager.PlayerSet(Handle_playerSet);
        ScrollViewManager._moveRight += new ScrollViewManager.MoveRightHandler(Handle_moveRight);
        MenuManager._unlockPlayer += new MenuManager.UnlockPlayerHandler(Handle_unlockPlayer);
        MenuManager._unlockPlayerFinished += new MenuManager.UnlockPlayerFinished(Handle_unlockPlayerFinished);
        MenuManager._setPlayerToBattle += new MenuManager.SetPlayerToBattle(Handle_setPlayerToBattle);
        MenuManager._levelInfo += new MenuManager.LevelInfoHandlder(Handle_levelInfo);
    }

    void Handle_levelInfo(LevelInfos info)
    {
        if (!SlashTools.cancelTutorial)
        {
        }
    }

    void Handle_setPlayerToBattle()
    {
        if (!SlashTools.cancelTutorial)
        {
            allSetActiveFalse();
            Invoke("toMapShow", 0.1f);
        }
    }

    /// <summary>
    /// Activates the map target, then waits another 0.1 seconds before pointing at it, 0.2 seconds
    /// after the battle event in all.
    /// </summary>
    void toMapShow()
    {
        TipTargetManager targetManager = TipTargetManager.getTipTargetManager("UICamera");
        targetManager.SetTargetActive("toMap", true);
        Invoke("toMap", 0.1f);
    }

    void toMap()
    {
        TipTargetManager targetManager = TipTargetManager.getTipTargetManager("UICamera");
        hand1.SetActive(true);
        targetManager.objToTargetPostion(hand1, "toMap");
        // Earlier steps leave the hand rotated -90 degrees; this step resets the rotation to 0.
        hand1.transform.eulerAngles = new Vector3(0, 0, 0);
        hand1.transform.localPosition += new Vector3(0, 140f, 0);
        HelpManager.TipMoveLoop(hand1.transform, -0.5f);
    }

    void Handle_unlockPlayerFinished(Players player)
    {
        if (!SlashTools.cancelTutorial)
        {
            allSetActiveFalse();
            if (HelpManager.HasUnlockPlayer == 0)
            {
                // HasUnlockPlayer 1 later lets Handle_playerSelector end the guide when the
                // selector closes.
                HelpManager.HasUnlockPlayer = 1;
                
            }
            TipTargetManager tmapManager = TipTargetManager.getTipTargetManager("TipCamera");
            tmapManager.SetTargetActive("confirmClose", true);
            GameObject confirmOk = tmapManager.getGameObjByTag("confirmOk");
            // Puts the confirm button back where unlockConfirm found it.
            confirmOk.transform.localPosition = cofirmOldPos;
            TipTargetManager targetManager = TipTargetManager.getTipTargetManager("PlayerInfoCamera");
            targetManager.SetTargetActive("backButton", true);
            hand1.SetActive(true);
            hand1.transform.eulerAngles = new Vector3(0, 0, -90);
            targetManager.objToTargetPostion(hand1, "backButton");
            hand1.transform.localPosition += new Vector3(150, 0, 0);
            HelpManager.TipMoveLoop_Left(hand1.transform, -0.5f);
        }
    }

    void Handle_unlockPlayer(Players player)
    {
        if (!SlashTools.cancelTutorial)
        {
            allSetActiveFalse();
            Invoke("unlockConfirm",0.05f);
            
        }
    }

    void unlockConfirm()
    {
        TipTargetManager tmapManager = TipTargetManager.getTipTargetManager("TipCamera");
        tmapManager.SetTargetActive("confirmClose", false);
        GameObject confirmOk = tmapManager.getGameObjByTag("confirmOk");
        // Remembers the confirm button's position before the hand is placed, for
        // Handle_unlockPlayerFinished to restore.
        cofirmOldPos = confirmOk.transform.localPosition;
        Vector3 closeLoacal = tmapManager.getGameObjByTag("confirmClose").transform.localPosition;
        Vector3 middlePlace = (cofirmOldPos + closeLoacal) / 2;
        hand1.SetActive(true);
        tmapManager.objToTargetPostion(hand1, "confirmOk");
        hand1.transform.eulerAngles = new Vector3(0, 0, -90);
        hand1.transform.localPosition += new Vector3(180, -20, 0);
        HelpManager.TipMoveLoop_Left(hand1.transform, -0.5f);
    }

    void Handle_moveRight()
    {
        if (!SlashTools.cancelTutorial)
        {
            allSetActiveFalse();
            // The scroll step waits 0.5 seconds rather than the 0.1 used by the other steps.
            Invoke("unlockGuide", 0.5f);
            
        }
    }

    void unlockGuide()
    {
        TipTargetManager targetManager = TipTargetManager.getTipTargetManager("PlayerInfoCamera");
        targetManager.SetTargetActive("backButton", false);
        hand1.SetActive(true);
        targetManager.SetTargetActive("leftButon", false);
        targetManager.SetTargetActive("rightButton", false);
        targetManager.objToTargetPostion(hand1, "unlockButton");
        hand1.transform.eulerAngles = new Vector3(0, 0, -90);
        hand1.transform.localPosition += new Vector3(180, -20, 0);
        HelpManager.TipMoveLoop_Left(hand1.transform, -0.5f);
    }

    void Handle_playerSet(bool isOpen)
    {
        if (!SlashTools.cancelTutorial)
        {
            if (isOpen)
            {
                allSetActiveFalse();
                Invoke("playerChangeButtonGuide", 0.1f);
            }
            else
            {
                // Closing the player set only hides the hand and group.
                allSetActiveFalse();
            }
        }
    }

    void playerChangeButtonGuide()
    {
        // The first step after the player set opens points at the right button from 120 local
        // units along x, with the hand rotated -90 degrees.
        TipTargetManager thisManager = TipTargetManager.getTipTargetManager("PlayerInfoCamera");
        thisManager.SetTargetActive("backButton", false);
        hand1.SetActive(true);
        thisManager.objToTargetPostion(hand1, "rightButton");
        hand1.transform.eulerAngles = new Vector3(0, 0, -90);
        hand1.transform.localPosition += new Vector3(120, 0, 0);
        HelpManager.TipMoveLoop_Left(hand1.transform, -0.5f);
    }

    /// <summary>
    /// Opening the selector before the unlock hides the group; closing it after the unlock hides
    /// everything and deactivates this object, which also detaches its handlers.
    /// </summary>
    void Handle_playerSelector(bool isOpen)
    {
        if (!SlashTools.cancelTutorial)
        {
            if (isOpen)
            {
                if (HelpManager.HasUnlockPlayer == 0)
                {
                    group.SetActive(false);
                    StartCoroutine(DisablePlayer());
                }
            }
            else
            {
                if (HelpManager.HasUnlockPlayer == 1)
                {
                    allSetActiveFalse();
                    gameObject.SetActive(false);
                }
            }
        }
    }

    IEnumerator DisablePlayer()
    {
        yield return new WaitForEndOfFrame();
    }

    void OnDisable()
    {
        MenuManager._playerSelector -= new MenuManager.PlayerSelector(Handle_playerSelector);
        MenuManager._playerSet -= new MenuManager.PlayerSet(Handle_playerSet);
        ScrollViewManager._moveRight -= new ScrollViewManager.MoveRightHandler(Handle_moveRight);
        MenuManager._unlockPlayer -= new MenuManager.UnlockPlayerHandler(Handle_unlockPlayer);
        MenuManager._unlockPlayerFinished -= new MenuManager.UnlockPlayerFinished(Handle_unlockPlayerFinished);
        MenuManager._setPlayerToBattle -= new MenuManager.SetPlayerToBattle(Handle_setPlayerToBattle);
        MenuManager._levelInfo -= new MenuManager.LevelInfoHandlder(Handle_levelInfo);
    }

    /// <summary>
    /// Hides the hand and group and stops the hand's looping move through HelpManager.TipMoveKill.
    /// </summary>
    private void allSetActiveFalse()
    {
        hand1.SetActive(false);
        HelpManager.TipMoveKill(hand1.transform);
        group.SetActive(false);
    }
}
