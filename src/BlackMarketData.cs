/// <summary>
/// One black-market row: slot position, item, item count and a typed value.
/// </summary>
public class BlackMarketData
{
	public int position;
	public int itemID;    
    public ItemType itemType;
	public int count;
    public ItemType valueType;
	public int value;
}
