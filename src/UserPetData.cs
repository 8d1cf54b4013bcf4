/*
 * Holds a player's saved state for one pet as JSON-mapped properties, and derives its skill value
 * from the pet's table row.
 */
using UnityEngine;

public class UserPetData {
    public UserPetData() {}//must have it for json string to object

    [JsonSerializable("isRecruit")]
    public bool isRecruit {
        get;
        set;
    }

    [JsonSerializable("isBattle")]
    public bool isBattle {
        get;
        set;
    }

    [JsonSerializable("level")]
    public int level {
        get;
        set;
    }

    /// <summary>
    /// 宠物星级
    /// </summary>
    [JsonSerializable("star")]
    public int star {
        get;
        set;
    }

    [JsonSerializable("fragment")]
    public int fragment {//碎片
        get;
        set;
    }

    [JsonSerializable("petId")]
    public int petId {
        get;
        set;
    }

    public string jsonGet() {
        return JsonSerializer.ObjectToHashtable(this).toJson();
    }

    public int getSkillValue() {
        PetData pd = DataRead.getInstance().getPetManager().getPetData(petId);
        // Rounds up baseValue plus valueGrowth times level, computed in float; for example, 10 +
        // 1.5 × 3 = 14.5 gives 15.
        return Mathf.CeilToInt((float)pd.baseValue + (float)pd.valueGrowth * level);
    }
}
