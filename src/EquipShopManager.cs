using System.Collections.Generic;

/// <summary>
/// Static events of the equipment shop, which InventroyCreator and CoinsGroupSwitch listen to;
/// nothing in the project raises them.
/// </summary>
public class EquipShopManager
{
    public delegate void OpenEquipShop(List<EquipSellInfo> equipList, string shopName);
    public static event OpenEquipShop _openEquipShop;

    public delegate void CloseEquipShop();
    public static event CloseEquipShop _closeEquipShop;
}
