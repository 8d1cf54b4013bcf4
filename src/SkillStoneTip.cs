/*
 * Runs the level 3 skill stone tutorial, moving one hand from the player info button to the skill
 * button, the up button, the back button and then the map. Completion is read through
 * HelpManager.HasFinishedSkillStoneTip and recorded through FinishedSkillStoneTip. The steps are
 * driven by MenuManager and HelpManager events. The handlers do not check cancelTutorial
 * themselves; instead Start deactivates the object in that case, which removes them through
 * OnDisable. Before each step, allSetActiveFalse stops the current hand loop.
 */
using UnityEngine;
using UnityEngine.UI;


public class SkillStoneTip : MonoBehaviour
{
    public Button campButton;

    public GameObject group;

    public GameObject tipHand1;

    // Use this for initialization
    void Start()
    {
        // Only target level 3 runs the guide. If it is unfinished it starts at the player info
        // button; if it is finished it goes straight to the map pointer.
        if (Manager.TargetLevel == 3 && !SlashTools.cancelTutorial)     //Tutoial
        {
            if (!HelpManager.HasFinishedSkillStoneTip())
            {
                Invoke("DisableButtons", 0.1f);
            }
            else
            {
                Invoke("toMap", 0.1f);
            }
        }
        else
        {
            // For other levels the tip is hidden. For levels below 3, the shop, pet, sign and gift
            // targets are also turned off. For example, level 2 hides all four, while level 4 only
            // hides the tip.
            gameObject.SetActive(false);
            if (Manager.TargetLevel <= 3 && !SlashTools.cancelTutorial)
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

    //事件响应

    void OnEnable()
    {
        MenuManager._playerSelector += Handle_playerSelector;
        MenuManager._playerSet += Handle_playerSet;

        HelpManager._playerSkillButtonClick += Handle_playerSkillButtonClick;
        MenuManager._skillUpgrade += Handle_skillUpgrade;
        HelpManager._playerSkillUpgradeClick += Handle_playerSkillUpgradeClick;
        MenuManager._skillUpgradeFinished += Handle_skillUpgradeFinished;
        MenuManager._levelInfo += Handle_levelInfo;
    }

    void Handle_levelInfo(LevelInfos info)
    {
    }

    void Handle_skillUpgradeFinished()
    {
        // Turning off the Button component stops the camp button from taking clicks once a skill
        // upgrade has finished.
        campButton.enabled = false;
    }

    void Handle_playerSkillUpgradeClick()
    {
        // Marks the tip as finished before anything else. After this, a later closing of the
        // player selector deactivates the tip.
        HelpManager.FinishedSkillStoneTip();
        allSetActiveFalse();
        TipTargetManager targetManager = TipTargetManager.getTipTargetManager("PlayerInfoCamera");

        // Shows the back button again, because playerSkillButtonGuide hid it.
        targetManager.SetTargetActive("backButton", true);


        tipHand1.SetActive(true);

        // Turned to point left at the back button. toMap resets it to zero.
        tipHand1.transform.eulerAngles = new Vector3(0, 0, -90);
        targetManager.objToTargetPostion(tipHand1, "backButton");
        // Turned to -90 degrees, the hand sits 150 units to the right of the back button and loops
        // sideways.
        tipHand1.transform.localPosition += new Vector3(150, 0, 0);
        HelpManager.TipMoveLoop_Left(tipHand1.transform, -0.5f);
    }

    void Handle_skillUpgrade(Characters _characters, SkillType _skillType)
    {
    }

    void Handle_playerSkillButtonClick()
    {
        allSetActiveFalse();
        TipTargetManager targetManager = TipTargetManager.getTipTargetManager("PlayerInfoCamera");
        tipHand1.SetActive(true);

        // Rotated 180 degrees and placed 100 units below the up button, the reverse of the upward
        // offset used when the hand has no rotation.
        targetManager.objToTargetPostion(tipHand1, "upButton");
        tipHand1.transform.eulerAngles = new Vector3(0, 0, 180);
        tipHand1.transform.localPosition += new Vector3(0, -100, 0);

        HelpManager.TipMoveLoop(tipHand1.transform, -0.5f);
    }

    void Handle_playerSet(bool isOpen)
    {
        // Opening the player panel guides the hand to the skill button 0.1 seconds later, and
        // closing it guides the hand to the map. Both paths clear the current hand first.
        if (isOpen)
        {
            allSetActiveFalse();
            Invoke("playerSkillButtonGuide", 0.1f);
        }
        else
        {
            allSetActiveFalse();
            Invoke("toMapShow", 0.1f);
        }
    }

    private void playerSkillButtonGuide()
    {
        TipTargetManager targetManager = TipTargetManager.getTipTargetManager("PlayerInfoCamera");


        // Kept hidden while the hand points at the skill button. Handle_playerSkillUpgradeClick
        // shows it again.
        targetManager.SetTargetActive("backButton", false);


        tipHand1.SetActive(true);

        targetManager.objToTargetPostion(tipHand1, "skillButton");
        tipHand1.transform.eulerAngles = new Vector3(0, 0, 180);
        tipHand1.transform.localPosition += new Vector3(0, -100, 0);

        HelpManager.TipMoveLoop(tipHand1.transform, -0.5f);
    }

    /// <summary>
    /// Turns on the map target, then positions the hand 0.1 seconds later, about 0.2 seconds after
    /// the event.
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
        tipHand1.SetActive(true);

        targetManager.objToTargetPostion(tipHand1, "toMap");
        // Resets the rotation, since earlier steps can leave the hand at 180 or -90 degrees.
        tipHand1.transform.eulerAngles = Vector3.zero;
        tipHand1.transform.localPosition += new Vector3(0, 140, 0);

        HelpManager.TipMoveLoop(tipHand1.transform, -0.5f);
    }

    void Handle_playerSelector(bool isOpen)
    {
        if (isOpen)
        {
            // Opening the selector hides the overlay group and, 0.1 seconds later, turns off the
            // player colliders. Closing it deactivates the tip only once the skill stone step is
            // finished.
            group.SetActive(false);

            Invoke("DisablePlayer", 0.1f);
        }
        else
        {
            if (HelpManager.HasFinishedSkillStoneTip())
                gameObject.SetActive(false);
        }
    }

    void OnDisable()
    {
        MenuManager._playerSelector -= Handle_playerSelector;
        MenuManager._playerSet -= Handle_playerSet;
        HelpManager._playerSkillButtonClick -= Handle_playerSkillButtonClick;
        MenuManager._skillUpgrade -= Handle_skillUpgrade;
        HelpManager._playerSkillUpgradeClick -= Handle_playerSkillUpgradeClick;
        MenuManager._skillUpgradeFinished -= Handle_skillUpgradeFinished;
        MenuManager._levelInfo -= Handle_levelInfo;
    }



    private void DisableButtons()
    {
        group.SetActive(true);

        tipHand1.SetActive(true);

        TipTargetManager targetManager = TipTargetManager.getTipTargetManager("UICamera");
        targetManager.objToTargetPostion(tipHand1, "playerInfo");
        tipHand1.transform.localPosition += new Vector3(0, 140, 0);
        HelpManager.TipMoveLoop(tipHand1.transform, -0.5f);

    }

    /// <summary>
    /// Hides the hand, stops its loop and hides the group. Every new step calls this so only one
    /// loop runs at a time.
    /// </summary>
    private void allSetActiveFalse()
    {
        tipHand1.SetActive(false);
        HelpManager.TipMoveKill(tipHand1.transform);

        group.SetActive(false);
    }

    private void DisablePlayer()
    {
        // Turns off the 2D collider on every object tagged Player, not just the first one found.
        GameObject[] playerObjs = GameObject.FindGameObjectsWithTag("Player");
        foreach (GameObject playerObj in playerObjs)
        {
            playerObj.GetComponent<Collider2D>().enabled = false;
        }
    }
}
