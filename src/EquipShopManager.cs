using System.Collections.Generic;

/// <summary>
/// Static event hub of the equipment shop. Each On method calls its subscribers only when there are
/// some.
/// </summary>
public class EquipShopManager
{
    public delegate void OpenEquipShop(List<EquipSellInfo> equipList, string shopName);
    public static event OpenEquipShop _openEquipShop;
    public static void OnOpenEquipShop(List<EquipSellInfo> equipList, string shopName)
    {
        if (_openEquipShop != null)
        {
            _openEquipShop(equipList, shopName);
        }
    }

    public delegate void CloseEquipShop();
    public static event CloseEquipShop _closeEquipShop;
    public static void OnCloseEquipShop()
    {
        if (_closeEquipShop != null)
        {
            _closeEquipShop();
        }
    }
}
