/*
 * Holds one pet upgrade table row: level, cost and cost item type.
 */
using UnityEngine;

public class PetUpData {
    public int level;
    public int cost;
    public ItemType costType;

    public PetUpData() {

    }

}
