using UnityEngine;

/// <summary>
/// The small tip screen's short messages: a tip raised with SmallTipsManager.OnShowSmallTip shows
/// its message object (tips, in SmallTipType order) for showTime seconds.
/// </summary>
public class SmallTips : MonoBehaviour
{
    public GameObject[] tips;
    public float showTime;

    void OnEnable()
    {
        SmallTipsManager._showSmallTip += Handle_showSmallTip;
    }

    void Handle_showSmallTip(SmallTipType tipType)
    {
        HideTips();
        tips[(int)tipType].SetActive(true);
        CancelInvoke("HideTips");
        Invoke("HideTips", showTime);
    }

    void HideTips()
    {
        foreach (GameObject tip in tips)
        {
            tip.SetActive(false);
        }
    }

    void OnDisable()
    {
        SmallTipsManager._showSmallTip -= Handle_showSmallTip;
    }
}
