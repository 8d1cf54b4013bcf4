/*
 * On a mouse-up disable-tip event for target levels up to 4, while the tutorial is active, shows
 * the group. It then places this object 140 units above FightButton on TipCamera and loops it.
 * This uses the static overload that takes a camera name.
 */
using UnityEngine;

public class StartGameTip : MonoBehaviour
{
    public GameObject group;
    private TipTargetManager targetManager;


    void OnEnable()
    {
        HelpManager._disableTip += Handle_disableTip;
    }

    void Handle_disableTip(MouseType type)
    {
        if (type == MouseType.mouseUp && Manager.TargetLevel <= 4 && !SlashTools.cancelTutorial)     //Tutoial
        {
            SearchTarget();
        }
    }


    void SearchTarget()
    {
        group.SetActive(true);
        TipTargetManager.objToTargetPostion(
                                    gameObject
                                    , "TipCamera"
                                    , "FightButton");
        gameObject.transform.localPosition += new Vector3(0, 140, 0);
        HelpManager.TipMoveLoop(gameObject.transform, -0.5f);
    }
    void OnDisable()
    {
        HelpManager._disableTip -= Handle_disableTip;
    }
}
