/*
 * Separates code that wants a pop-up from the views that show it. Callers raise an On method with
 * what to show, and whichever tip views have subscribed draw it; with no subscribers the call is
 * dropped. PlayerSmallInfoSwitch uses OnShowNotEnoughGroup when coins or diamonds run short.
 */
using UnityEngine;

/// <summary>
/// Static event hub of the small pop-ups: tips by SmallTipType, the not-enough dialog, help groups
/// and the item info tooltip. Each On method calls its subscribers only when there are some.
/// </summary>
public class SmallTipsManager
{
    public delegate void ShowSmallTipType(SmallTipType tipType);
    public static event ShowSmallTipType _showSmallTip;
    public static void OnShowSmallTip(SmallTipType tipType)
    {
        if (_showSmallTip != null)
        {
            _showSmallTip(tipType);
        }
    }

    public delegate void ShowNotEnoughHandler(ResourceType _type, bool isOpen);
    public static event ShowNotEnoughHandler _showNotEnough;
    public static void OnShowNotEnoughGroup(ResourceType _type, bool isOpen)
    {
        if (_showNotEnough != null)
        {
            _showNotEnough(_type, isOpen);
        }
    }

    public delegate void ShowHelpGroup(HelpType _type, bool isOpen);
    public static event ShowHelpGroup _showHelpGroup;
    public static void OnShowHelpGroup(HelpType _type, bool isOpen)
    {
        if (_showHelpGroup != null)
        {
            _showHelpGroup(_type, isOpen);
        }
    }

    /// <summary>
    /// Both positions are passed on exactly as given; this hub does no conversion between world and
    /// screen space.
    /// </summary>
    public delegate void ShowItemInfoTipsHandler(Vector3 pos, Equips equip, Vector3 cameraPos);
    public static event ShowItemInfoTipsHandler _showItemInfoTips;
    public static void OnShowItemInfoTips(Vector3 pos, Equips equip, Vector3 cameraPos)
    {
        if (_showItemInfoTips != null)
        {
            _showItemInfoTips(pos, equip, cameraPos);
        }
    }

    /// <summary>
    /// Closing passes on the MouseType of the input that triggered it, unchanged.
    /// </summary>
    public delegate void CloseItemInfoTipsHandler(MouseType mouseType);
    public static event CloseItemInfoTipsHandler _closeItemInfoTips;
    public static void OnCloseItemInfoTips(MouseType mouseType)
    {
        if (_closeItemInfoTips != null)
        {
            _closeItemInfoTips(mouseType);
        }
    }
}
