/*
 * Shows a one-time guide, once TargetLevel is above 5, that moves a pointer hand from the
 * startSlot target to the strengthen target. It starts only when the player set opens while the
 * backpack holds an equip that can be upgraded, and sets HelpManager.hasFinishedUpEquip to 1 as
 * soon as the guide is shown, so it is not offered again; closing the player set afterwards hides
 * the guide and deactivates the object.
 */
using UnityEngine;
using Holoville.HOTween;

public class UpEquipTips : MonoBehaviour 
{
    public GameObject hand1;
    public GameObject group;
    private bool isGuide = false;
	void Start () 
    {
        if (Manager.TargetLevel > 5 && HelpManager.hasFinishedUpEquip == 0 && !SlashTools.cancelTutorial)
        {
            group.SetActive(false);
            hand1.SetActive(false);
        }
        else
        {
            gameObject.SetActive(false);
        }
	}

    void OnEnable()
    {
        MenuManager._playerSet += new MenuManager.PlayerSet(Handle_playerSet);
    }

    void Handle_playerSet(bool isOpen)
    {
        if(isOpen && !SlashTools.cancelTutorial)
        {
            if (Manager.TargetLevel > 5 && HelpManager.hasFinishedUpEquip == 0 && !SlashTools.cancelTutorial && DataRead.getInstance().getBackpackManager().isHasCanUpEquip())
            {
                allSetActiveFalse();
                Invoke("guideUpTo",0.1f);
                // isGuide limits the close branch to a guide that actually started.
                isGuide = true;
            }
        }
        else
        {
            if (!SlashTools.cancelTutorial && isGuide)
            {
                allSetActiveFalse();
                gameObject.SetActive(false);
                isGuide = false;
            }
        }
    }

    void guideUpTo()
    {
        group.SetActive(true);
        MyPlayerSettings myPlayerSettings = FindObjectOfType<MyPlayerSettings>();
        myPlayerSettings.EquipButton();
        TipTargetManager targetManager = TipTargetManager.getTipTargetManager("PlayerInfoCamera");
        hand1.SetActive(true);
        targetManager.objToTargetPostion(hand1, "startSlot");

        GameObject endSlot = targetManager.getGameObjByTag("strengthen");
        // The strengthen target's position is converted into the camera that holds this object.
        Vector3 targetPos = targetManager.objToOtherCameraPosition("strengthen", this.gameObject.GetComponentInParent<Camera>());
        PlayerEquipSlot equipSlot = endSlot.GetComponent<PlayerEquipSlot>();
        equipSlot.transform.localScale = Vector3.one;

        // Start and end are both lowered 2 world units; Loops(-1, Restart) repeats the move
        // forever, jumping back to the start each cycle.
        hand1.transform.position = hand1.transform.position - new Vector3(0, 2f, 0);
        Vector3 end = targetPos - new Vector3(0, 2f, 0);
        HOTween.To(hand1.transform, 2f, new TweenParms().Prop("position", end).Loops(-1, LoopType.Restart));
        HelpManager.hasFinishedUpEquip = 1;
    }

    void allSetActiveFalse()
    {
        hand1.SetActive(false);
        HelpManager.TipMoveKill(hand1.transform);
        group.SetActive(false);
    }

    void OnDisable()
    {
        MenuManager._playerSet -= new MenuManager.PlayerSet(Handle_playerSet);
    }

}
