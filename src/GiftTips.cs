using System.Collections.Generic;

/// <summary>
/// Static event hub of the gift notification. The On method calls its subscribers only when there
/// are some.
/// </summary>
public class GiftTips
{
    public delegate void CheckGiftTipsHanlder(List<GiftId> giftId);
    public static event CheckGiftTipsHanlder _checkGiftTipsHanlder;
    public static void OnCheckGiftTips(List<GiftId> giftId)
    {
        if (_checkGiftTipsHanlder != null)
        {
            _checkGiftTipsHanlder(giftId);
        }
    }
}
