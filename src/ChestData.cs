/*
 * One chest row: item id, level, type, and four gold and diamond string arrays.
 */
using System;

public class ChestData
{
	public int chestItemLevel;
	public int chestItemID;
	public ItemType chestItemType;
    public String[] goldOnce;
    public String[] goldTen;
    public String[] diamondOnce;
    public String[] diamondTen;	
}
