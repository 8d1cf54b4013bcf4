/// <summary>
/// One entry of the equipment shop list in EquipShopManager.OpenEquipShop; the listeners in the
/// project read no entry.
/// </summary>
public class EquipSellInfo
{
}
