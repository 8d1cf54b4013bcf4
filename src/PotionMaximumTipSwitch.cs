/*
 * Keeps a UI Text showing how many of each potion the player may carry, taken from
 * PlayerData.PotionMaximumLevel. The text is English unless the system language is Chinese, and it
 * is refreshed on enable and whenever a PotionCount small tip is raised.
 */
using UnityEngine;

public class PotionMaximumTipSwitch : MonoBehaviour
{
    UnityEngine.UI.Text thisText;

    void Awake()
    {
        thisText = GetComponent<UnityEngine.UI.Text>();
    }

    void OnEnable()
    {
        string str = "You can carry " + PlayerData.PotionMaximumLevel().ToString() + " of each potion at most";

        if (Application.systemLanguage == SystemLanguage.Chinese)
        {
            str = "现在每种药水最多只可携带" + PlayerData.PotionMaximumLevel().ToString() + "瓶";
        }

        thisText.text = str;
        // The handler stays subscribed only while this component is enabled.
        SmallTipsManager._showSmallTip += new SmallTipsManager.ShowSmallTipType(Handle_showSmallTip);
    }

    void Handle_showSmallTip(SmallTipType tipType)
    {
        // Other tip types leave the text unchanged.
        if (tipType == SmallTipType.PotionCount)
        {
            string str = "You can carry " + PlayerData.PotionMaximumLevel().ToString() + " of each potion at most";

            if (Application.systemLanguage == SystemLanguage.Chinese)
            {
                str = "现在每种药水最多只可携带" + PlayerData.PotionMaximumLevel().ToString() + "瓶";
            }

            thisText.text = str;
        }
    }

    void OnDisable()
    {
        // A new delegate instance still removes the handler, because delegates compare equal by
        // target and method.
        SmallTipsManager._showSmallTip -= new SmallTipsManager.ShowSmallTipType(Handle_showSmallTip);
    }
}
