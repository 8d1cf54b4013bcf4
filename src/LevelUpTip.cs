/*
 * Runs the level 4 stat-upgrade tutorial, moving one pointing hand from the player info button to
 * the property button, the add button, the back button and then the map button. Each step starts
 * from a MenuManager event, which is subscribed in OnEnable and removed in OnDisable. Progress is
 * kept in HelpManager.HasFinishedLevelUp: 0 means the stats step is not done, and 1 is set once
 * stats are added. Before each step, allSetActiveFalse hides the hand and stops its loop. The step
 * then places the hand relative to a named target through TipTargetManager and starts a new
 * looping motion.
 */
using UnityEngine;
using System.Collections;

public class LevelUpTip : MonoBehaviour
{

    public GameObject[] buttons;

    public GameObject hand1;
    public GameObject group;

    // Use this for initialization
    void Start()
    {
        // Only target level 4 runs the guide. The two checks below cannot both pass, so a first
        // visit (0) starts at the player info button, and any other value goes straight to the map
        // pointer.
        if (Manager.TargetLevel == 4 && !SlashTools.cancelTutorial)     //Tutoial
        {
            if (HelpManager.HasFinishedLevelUp == 0)
            {
                Invoke("DisableButtons", 0.1f);
            }

            if (HelpManager.HasFinishedLevelUp != 0)
            {
                Invoke("toMap", 0.1f);
            }
        }
        else
        {
            // For every other level this tip is hidden. For levels below 4, the shop, pet, sign
            // and gift targets are also turned off. For example, level 3 hides all four targets,
            // while level 5 only hides the tip.
            gameObject.SetActive(false);
            if (Manager.TargetLevel <= 4 && !SlashTools.cancelTutorial)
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
    /// Shows the overlay group and places the hand 140 local units above the "playerInfo" target on
    /// the UI camera before starting its up-and-down loop.
    /// </summary>
    private void DisableButtons()
    {
        group.SetActive(true);

        hand1.SetActive(true);

        TipTargetManager targetManager = TipTargetManager.getTipTargetManager("UICamera");
        targetManager.objToTargetPostion(hand1, "playerInfo");
        hand1.transform.localPosition += new Vector3(0, 140, 0);
        HelpManager.TipMoveLoop(hand1.transform, -0.5f);
    }

    //事件响应

    void OnEnable()
    {
        // Each subscription here has a matching removal in OnDisable, so the two lists must be
        // kept in step.
        MenuManager._playerSet += Handle_playerSet;
        MenuManager._playerInfoButtonClick += Handle_playerInfoButtonClick;
        MenuManager._addStats += Handle_addStats;
        MenuManager._playerSelector += Handle_playerSelector;
        MenuManager._levelInfo += Handle_levelInfo;
    }

    void Handle_levelInfo(LevelInfos info)
    {
        if (!SlashTools.cancelTutorial)     //Tutoial
        {
        }
    }

    void Handle_playerSelector(bool isOpen)
    {
        if (!SlashTools.cancelTutorial)     //Tutoial
        {
            // Closing the player selector removes the tip only after HasFinishedLevelUp has
            // reached 1. Closing it earlier leaves the tip in place.
            if (!isOpen)
            {
                if(HelpManager.HasFinishedLevelUp == 1)
                gameObject.SetActive(false);
            }
            else
            {
                group.SetActive(false);
                StartCoroutine(DisablePlayer());
            }
        }

    }

    IEnumerator DisablePlayer()
    {
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Adding stats is the step that records progress, moving it from 0 to 1; any other value is
    /// left as it is. The hand then moves on to the back button.
    /// </summary>
    void Handle_addStats()
    {
        if (!SlashTools.cancelTutorial)     //Tutoial
        {
            allSetActiveFalse();

            if (HelpManager.HasFinishedLevelUp == 0)
            {
                HelpManager.HasFinishedLevelUp = 1;
            }

            TipTargetManager targetManager = TipTargetManager.getTipTargetManager("PlayerInfoCamera");
            // Shows the back button again, because playerInfoButtonGuide hid it while the hand
            // pointed at the property button.
            targetManager.SetTargetActive("backButton", true);

            hand1.SetActive(true);

            // Turned to point left at the back button, set absolutely like the other steps.
            hand1.transform.eulerAngles = new Vector3(0, 0, -90);
            targetManager.objToTargetPostion(hand1, "backButton");
            // The hand is turned to -90 degrees, so it sits 150 units to the right of the back
            // button and loops sideways through TipMoveLoop_Left instead of TipMoveLoop.
            hand1.transform.localPosition += new Vector3(150, 0, 0);
            HelpManager.TipMoveLoop_Left(hand1.transform, -0.5f);
        }
    }

    void Handle_playerInfoButtonClick()
    {
        if (!SlashTools.cancelTutorial)     //Tutoial
        {
            allSetActiveFalse();
            TipTargetManager targetManager = TipTargetManager.getTipTargetManager("PlayerInfoCamera");
            hand1.SetActive(true);

            // The hand is rotated 180 degrees and placed 100 units below the add button, the
            // reverse of the 140-unit upward shift used when it has no rotation.
            targetManager.objToTargetPostion(hand1, "addButton");
            hand1.transform.eulerAngles = new Vector3(0, 0, 180);
            hand1.transform.localPosition += new Vector3(0, -100, 0);

            HelpManager.TipMoveLoop(hand1.transform, -0.5f);
        }
    }

    void Handle_playerSet(bool isOpen)
    {
        // The else branch also runs when the tutorial is cancelled, even if the panel is opening,
        // and in that case it points at the map.
        if (isOpen && !SlashTools.cancelTutorial)     //Tutoial
        {
            allSetActiveFalse();

            Invoke("playerInfoButtonGuide", 0.1f);
        }
        else
        {
            allSetActiveFalse();
            Invoke("toMapShow", 0.1f);
        }
    }

    /// <summary>
    /// Turns on the map target first, then places the hand on it another 0.1 seconds later, so the
    /// hand appears about 0.2 seconds after the event.
    /// </summary>
    private void toMapShow()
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
        // Resets the rotation, since earlier steps can leave the hand at 180 or -90 degrees.
        hand1.transform.eulerAngles = Vector3.zero;
        hand1.transform.localPosition += new Vector3(0, 140, 0);

        HelpManager.TipMoveLoop(hand1.transform, -0.5f);
    }

    private void playerInfoButtonGuide()
    {
        TipTargetManager targetManager = TipTargetManager.getTipTargetManager("PlayerInfoCamera");


        targetManager.SetTargetActive("backButton", false);


        hand1.SetActive(true);

        targetManager.objToTargetPostion(hand1, "propertyButton");
        hand1.transform.eulerAngles = new Vector3(0, 0, 180);
        hand1.transform.localPosition += new Vector3(0, -100, 0);

        HelpManager.TipMoveLoop(hand1.transform, -0.5f);
    }

    /// <summary>
    /// Hides the hand, stops its loop through TipMoveKill and hides the group. Every step calls
    /// this first, so an old loop is stopped before a new one starts.
    /// </summary>
    private void allSetActiveFalse()
    {
        hand1.SetActive(false);
        HelpManager.TipMoveKill(hand1.transform);
        group.SetActive(false);
    }

    void OnDisable()
    {
        MenuManager._playerSet -= Handle_playerSet;
        MenuManager._playerInfoButtonClick -= Handle_playerInfoButtonClick;
        MenuManager._addStats -= Handle_addStats;
        MenuManager._playerSelector -= Handle_playerSelector;
        MenuManager._levelInfo -= Handle_levelInfo;
    }
}
