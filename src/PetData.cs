using System;
using UnityEngine;

public class PetData : IComparable<PetData>{
    public PetColorType color;
    public string head;
    public double baseValue;
    public double valueGrowth;
    public string skillName;
    public string skillDesc;
    public string name;
    public int petId;
    public string model;
    public int star;
    public PetsType petsType;

    public PetData() {

    }

    public int sortValue {
        get {
            UserPetData uData = DataRead.getInstance().getPetManager().getUserPetData(petId);
            // Weights order star, then color, then level (below 100), then id (below 1000); a
            // larger id spills into the next digit, and high stars can overflow int.
            return uData.star * 10000000 + ((int)color) * 1000000 + uData.level * 1000 + petId;
        }
    }

    public int CompareTo(PetData obj) {
        // Subtraction can overflow for far-apart values and flip the order.
        return sortValue - obj.sortValue;
    }
}
