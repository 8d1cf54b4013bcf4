/*
 * A map button for one level, whose GameObject name is parsed as the level id. The sprite, enabled
 * state and tween are chosen lazily: Update shows the image only while world x is within (-16,
 * 16), and runs ResetLevel once on first entering that range. Closing the difficulty panel clears
 * isInit so the state is checked again. Clicking a Box level claims its rewards in place; other
 * types open level info through MenuManager.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Holoville.HOTween;

public class LevelButton : MonoBehaviour
{
    public LevelInfos infos;

    [HideInInspector]
    public int levelID;

    private Image buttonSprite;

    private bool isInit;

    void Awake()
    {
        // The object name must be an integer; Convert.ToInt32 throws FormatException otherwise.
        levelID = Convert.ToInt32(gameObject.name);
        infos.PreInit(levelID);
        buttonSprite = GetComponent<Image>();
        infos.coinsReward = Vector2.zero;
    }

    void OnEnable()
    {
        MenuManager._difficulty += Handle_difficulty;
    }

    /// <summary>
    /// Only the close event clears isInit; opening the panel changes nothing.
    /// </summary>
    void Handle_difficulty(bool isOpen)
    {
        if (!isOpen)
        {
            isInit = false;
        }
    }

    void OnDisable()
    {
        MenuManager._difficulty -= Handle_difficulty;
    }

    void Start()
    {
    }

    /// <summary>
    /// Handles three cases: the level is cleared, it is gated by a lastLevel that may not be
    /// cleared, or it has no gate (lastLevel -1) and is always open.
    /// </summary>
    void ResetLevel()
    {
        if (infos.IsClear())
        {

            if (infos.levelType == LevelInfos.LevelType.Normal)
            {
                SlashTools.SetSprite(buttonSprite, "pass_Normal");
            }
            if (infos.levelType == LevelInfos.LevelType.Boss)
            {
                SlashTools.SetSprite(buttonSprite, "pass_Boss");
            }
            if (infos.levelType == LevelInfos.LevelType.Cave)
            {
                SlashTools.SetSprite(buttonSprite, "pass_Cave");
            }
            // The else-if chain hangs only off the Box check, so cleared Normal, Boss and Cave
            // levels fall into the tutorial branch. They stay disabled while TargetLevel is 5 or
            // less and the tutorial is not cancelled.
            if (infos.levelType == LevelInfos.LevelType.Box)
            {

                SlashTools.SetSprite(buttonSprite, "pass_Arena_open");
                HOTween.Kill(transform);
                transform.localScale = Vector3.one * 1.2f;
                GetComponent<Button>().enabled = false;
            }
            else if (Manager.TargetLevel <= 5 && !SlashTools.cancelTutorial)
            {
                GetComponent<Button>().enabled = false;
            }
            else
            {
                GetComponent<Button>().enabled = true;
            }
        }
        else
        {
            if (infos.lastLevel != -1)
            {
                // Opens once the previous level is cleared. A Box level gets the pulsing scale;
                // other types spawn an activation tip at the button's position.
                bool isClear = LevelInfos.passIsClear(infos.lastLevel);
                if (isClear)
                {
                    GetComponent<Button>().enabled = true;
                    if (infos.levelType == LevelInfos.LevelType.Normal)
                    {
                        SlashTools.SetSprite(buttonSprite, "pass_Normal");
                    }
                    if (infos.levelType == LevelInfos.LevelType.Boss)
                    {
                        SlashTools.SetSprite(buttonSprite, "pass_Boss");
                    }
                    if (infos.levelType == LevelInfos.LevelType.Cave)
                    {
                        SlashTools.SetSprite(buttonSprite, "pass_Cave");
                    }
                    if (infos.levelType == LevelInfos.LevelType.Box)
                    { 
                        SlashTools.SetSprite(buttonSprite, "pass_Arena");
                        loopsChange();
                    }
                    else
                        GetComponentInParent<StageManager>().SpawnActivateTip(transform.position);
                }
                else
                {
                    // Locked: the locked sprite is shown and the button disabled; a Box level also
                    // stops its tween and goes back to scale 1.
                    if (infos.levelType == LevelInfos.LevelType.Normal)
                    {
                        SlashTools.SetSprite(buttonSprite, "pass_Normal_locked");
                    }
                    if (infos.levelType == LevelInfos.LevelType.Boss)
                    {
                        SlashTools.SetSprite(buttonSprite, "pass_Boss_locked");
                    }
                    if (infos.levelType == LevelInfos.LevelType.Cave)
                    {
                        SlashTools.SetSprite(buttonSprite, "pass_Cave_locked");
                    }
                    if (infos.levelType == LevelInfos.LevelType.Box)
                    {
                        SlashTools.SetSprite(buttonSprite, "pass_Arena_locked");
                        HOTween.Kill(transform);
                        IconScaleAni();
                    }
                    GetComponent<Button>().enabled = false;
                }
            }
            else
            {
                GetComponent<Button>().enabled = true;
                if (infos.levelType == LevelInfos.LevelType.Normal)
                {

                    SlashTools.SetSprite(buttonSprite, "pass_Normal");
                }
                if (infos.levelType == LevelInfos.LevelType.Boss)
                {
                    SlashTools.SetSprite(buttonSprite, "pass_Boss");
                }
                if (infos.levelType == LevelInfos.LevelType.Cave)
                {

                    SlashTools.SetSprite(buttonSprite, "pass_Cave");
                }
                if (infos.levelType == LevelInfos.LevelType.Box)
                {
                    SlashTools.SetSprite(buttonSprite, "pass_Arena");
                    loopsChange();
                }
                else
                    GetComponentInParent<StageManager>().SpawnActivateTip(transform.position);
            }
        }
    }

    void Update()
    {
        // Uses world x, so scrolling the map decides when each button draws and first sets its
        // state.
        if (transform.position.x > -16f && transform.position.x < 16f)
        {
            if (!buttonSprite.enabled)
            {
                buttonSprite.enabled = true;
            }
            if (!isInit)
            {
                isInit = true;
                ResetLevel();
            }
        }
        else
        { 
            if (buttonSprite.enabled)
            {
                buttonSprite.enabled = false;
            }
        }

    }

    /// <summary>
    /// Existing tweens are killed first so they don't stack; the scale then goes from 1 to 1.3 and
    /// back forever (loops -1, yoyo).
    /// </summary>
    void loopsChange()
    {
        HOTween.Kill(transform);
        transform.localScale = Vector3.one;
        HOTween.To(transform, 1f, new TweenParms().Prop("localScale", Vector3.one * 1.3f).Loops(-1, LoopType.Yoyo));
    }

    void IconScaleAni()
    {
        transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Initializes level info lazily. A Box level is marked cleared with three stars and left open,
    /// enlarged and disabled, and each reward itemId is parsed as an integer and passed to
    /// StageManager at this position.
    /// </summary>
    public void OnButtonClick()
    {
        if (!infos.isInit)
        {
            infos.Init(levelID);
        }

        if (infos.levelType == LevelInfos.LevelType.Box)
        {
            infos.LevelClear(levelStars.three);
            HOTween.Kill(transform);
            transform.localScale = Vector3.one * 1.2f;
            GetComponent<Button>().enabled = false;

            PassData data = DataRead.getInstance().getPassDataManager().getPassDataByLevelID(levelID);

            for (int i = 0, length = data.reward.Length; i < length; i++)
            {
                GetComponentInParent<StageManager>().addReward(Convert.ToInt32(data.reward[i].itemId), transform.position);
            }

            SlashTools.SetSprite(buttonSprite, "pass_Arena_open");
        }
        else
        {
            // Non-Box levels play the button sound and raise the level info event with this
            // level's info.
            AudioManager.OnAudioPlay("CharacterButton", 1f, 2f);
            MenuManager.OnLevelInfo(infos);
        }
    }

}
