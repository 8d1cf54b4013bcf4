/*
 * Points a hand at the pet button when the team level is at least 6, no pet has been recruited and
 * the tutorial is not cancelled. The same test is repeated before the hand is shown from Start,
 * CloseHand and ShowHand, and before OpenPetGrounp points it at the recruited tab. Opening another
 * panel, such as the pet group, settings, store, daily reward or energy, hides the hand. Closing
 * one of them shows it again after 0.1 seconds if the test still passes.
 */
using UnityEngine;
using UnityEngine.UI;

public class PetTip : MonoBehaviour
{
    public GameObject hand1;

    // Use this for initialization
    void Start()
    {
        if (TeamLevelManager.getTeamLevel() >= 6 && DataRead.getInstance().getPetManager().getAllRecuritPet().Count == 0 && !SlashTools.cancelTutorial)
        {
            Invoke("DisableButtons", 0.1f);
        }
    }

    public void DisableButtons()
    {
        // Leaves the hand hidden while the daily reward group or the level camera is showing. Both
        // are found by their scene path or name, so renaming either object changes this check.
        GameObject dailyGroup = GameObject.Find("TipCamera(Clone)/Canvas/DailyReward/Group");
        if (dailyGroup != null && dailyGroup.activeSelf)     //Tutoial
        {
            return;
        }

        GameObject levelCamera = GameObject.Find("LevelCamera(Clone)");
        if (levelCamera != null && levelCamera.activeSelf)     //Tutoial
        {
            return;
        }

        hand1.SetActive(true);
        // Turns on both the hand object and its Image, because the hand is shown only when both
        // are enabled.
        hand1.GetComponent<Image>().enabled = true;
        TipTargetManager targetManager = TipTargetManager.getTipTargetManager("UICamera");
        targetManager.objToTargetPostion(hand1, "pet");
        hand1.transform.localPosition += new Vector3(0, 140, 0);
        HelpManager.TipMoveLoop(hand1.transform, -0.5f);
    }


    //打开宠物
    public void OpenEggGrounp()
    {
        // Hides the hand and stops its loop, with no conditions checked.
        hand1.SetActive(false);
        HelpManager.TipMoveKill(hand1.transform);
    }

    //点击已招募

    public void OpenPetGrounp()
    {
        // Points at the "recruited" target on the pet camera. The offset and loop are the same as
        // for the pet button.
        if (TeamLevelManager.getTeamLevel() >= 6 && DataRead.getInstance().getPetManager().getAllRecuritPet().Count == 0 && !SlashTools.cancelTutorial)
        {
            hand1.SetActive(true);
            hand1.GetComponent<Image>().enabled = true;
            TipTargetManager targetManager = TipTargetManager.getTipTargetManager("PetCamera");
            targetManager.objToTargetPostion(hand1, "recruited");
            hand1.transform.localPosition += new Vector3(0, 140, 0);
            HelpManager.TipMoveLoop(hand1.transform, -0.5f);
        }
    }

    public void CloseEggGroup()
    {
        // This check asks whether a pet is set for battle, not whether the recruit list is empty.
        // When no battle pet is set, the hand points at "equip".
        if (TeamLevelManager.getTeamLevel() >= 6 && DataRead.getInstance().getPetManager().getToBattlePetData() == null && !SlashTools.cancelTutorial)
        {
            hand1.SetActive(true);
            hand1.GetComponent<Image>().enabled = true;
            TipTargetManager targetManager = TipTargetManager.getTipTargetManager("PetCamera");
            targetManager.objToTargetPostion(hand1, "equip");
            hand1.transform.localPosition += new Vector3(0, 140, 0);
            HelpManager.TipMoveLoop(hand1.transform, -0.5f);
        }
    }

    /// <summary>
    /// One handler serves several panel events. A value of true means a panel opened and hides the
    /// hand; false means it closed and reschedules DisableButtons if the pet conditions still hold.
    /// </summary>
    public void CloseHand(bool isOpen)
    {
        if (!SlashTools.cancelTutorial)     //Tutoial
        {
            if (isOpen)
            {
                hand1.SetActive(false);
                HelpManager.TipMoveKill(hand1.transform);
            }
            else
            {
                // The cancelTutorial test here repeats the outer check and is always true at this
                // point.
                if (TeamLevelManager.getTeamLevel() >= 6 && DataRead.getInstance().getPetManager().getAllRecuritPet().Count == 0 && !SlashTools.cancelTutorial)
                {
                    Invoke("DisableButtons", 0.1f);
                }
            }
        }
    }
    /// <summary>
    /// Reacts only when the player selector opens. Closing the selector leaves the hand as it is.
    /// </summary>
    public void ShowHand(bool isOpen)
    {
        if (isOpen)
        {
            if (TeamLevelManager.getTeamLevel() >= 6 && DataRead.getInstance().getPetManager().getAllRecuritPet().Count == 0 && !SlashTools.cancelTutorial)
            {
                Invoke("DisableButtons", 0.1f);
            }
        }

    }

    void OnEnable()
    {
        // CloseHand is attached to five different events, and ShowHand is attached only to the
        // player selector event. OnDisable removes each of them.
        PetsManager._openPetGroup += CloseHand;
        MenuManager._playerSelector += ShowHand;
        MenuManager._settings += CloseHand;
        MenuManager._storeOpen += CloseHand;
        DailyRewardManager._dailyReward += CloseHand;
        EnergyManager._openEnergyGroup += CloseHand;
    }

    void OnDisable()
    {
        PetsManager._openPetGroup -= CloseHand;
        MenuManager._playerSelector -= ShowHand;
        MenuManager._settings -= CloseHand;
        MenuManager._storeOpen -= CloseHand;
        DailyRewardManager._dailyReward -= CloseHand;
        EnergyManager._openEnergyGroup -= CloseHand;
    }
}
