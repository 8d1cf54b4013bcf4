/// <summary>
/// One entry of the equipment shop list that EquipShopManager._openEquipShop hands to its
/// listeners; the listeners in the project only react to the shop opening and read no entry.
/// </summary>
public class EquipSellInfo
{
}
