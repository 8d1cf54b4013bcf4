/*
 * Holds the static pet table and the player's progress for each pet, keeping _userPetDic and
 * _userPetList in step. The constructor loads the table and then reads saved progress from
 * TactilePlayerData under PetSaveKey. Each method that changes progress rewrites the whole set as
 * a JSON list of per-pet JSON strings. A progress record is created the first time a pet id is
 * asked for, and the level and fragment tables are indexed by star.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class PetManager
{
    private List<PetData> _petList;
    private Dictionary<int, PetData> _petDic;
    private const string PetSaveKey = "userPetList";
    private Dictionary<int, UserPetData> _userPetDic;
    private List<UserPetData> _userPetList;
    /// <summary>
    /// The index is the star count: star 0 caps the level at 0, star 3 at 30 and star 5 at 60.
    /// </summary>
    private int[] levelLimit = new int[] { 0, 10, 20, 30, 50, 60 };
    /// <summary>
    /// Fragments needed to move from the indexed star to the next one. At star 5, addUserPetStar no
    /// longer advances the pet.
    /// </summary>
    private int[] petAdvanceCostFragment = new int[] { 0, 20, 30, 50, 100, 10000 };
    /// <summary>
    /// Fragments needed to recruit, indexed by the pet's current star; the array covers stars 0 to
    /// 3.
    /// </summary>
    private int[] petRecruitCostFragment = new int[] { 0, 10, 30, 60 };

    public PetManager(Hashtable data) {
        _petDic = new Dictionary<int, PetData>();
        _petList = new List<PetData>();
        foreach (DictionaryEntry entry in data)
        {
            PetData petData = new PetData();
            Hashtable hashtable = ObjectConvertor<Object>.Object2Hashtable(entry.Value);
            Type type = petData.GetType();
			foreach (DictionaryEntry subEntry in hashtable) {
                string key = subEntry.Key.ToString();
                // The "model" value also sets petsType, parsed as a PetsType member name, and the
                // line below still stores it in the model field. A value that names no member
                // makes Enum.Parse throw.
                if (key == "model")
                {
                    petData.petsType = (PetsType)Enum.Parse(typeof(PetsType), subEntry.Value.ToString());
                }
                type.GetField(subEntry.Key.ToString()).SetValue(petData, subEntry.Value);
            }
            _petDic[petData.petId] = petData;
            _petList.Add(petData);
        }
        // Builds the progress collections; without this call they stay null and every progress
        // lookup fails.
        getUserPetDataList();
    }
    /// <summary>
    /// 获得宠物是否已经招募
    /// </summary>
    public bool isRecruit(int petId) {
        // Asking about a pet with no record creates its progress record as a side effect (see
        // getUserPetData).
        return getUserPetData(petId).isRecruit;
    }

    public bool isBattle(int petId) {
        return getUserPetData(petId).isBattle;
    }

    /// <summary>
    /// 获得宠物数据
    /// </summary>
    public PetData getPetData(int petId) {
        if (_petDic.ContainsKey(petId)) {
            return _petDic[petId];
        }
        return null;
    }

    /// <summary>
    /// 保存用户数据
    /// </summary>
    private void saveUserPetData() {
        List<string> dataList = new List<string>();
        // Serializes from the dictionary, so the list and the dictionary must hold the same
        // records for the list-based views to match what is saved.
        foreach (KeyValuePair<int, UserPetData> kvp in _userPetDic)
        {
            dataList.Add(kvp.Value.jsonGet());
        }
        string dataStr = JsonConvertor<List<string>>.Object2Json(dataList);
        TactilePlayerData.SetString(PetSaveKey, dataStr);
    }

    /// <summary>
    /// 读取用户宠物数据列表
    /// </summary>
    private void getUserPetDataList()
    { 
        string dataStr = TactilePlayerData.GetString(PetSaveKey);
        _userPetDic = new Dictionary<int, UserPetData>();
        _userPetList = new List<UserPetData>();
        // A null or empty string leaves both collections empty, so every pet starts unrecruited.
        if (dataStr != null && dataStr.Length > 0)
        {
            List<string> dataList = JsonConvertor<string>.Json2ObjectGroup(dataStr);
            
            foreach (string itemStr in dataList)
            {
                UserPetData userPetData = JsonSerializer.HashtableToObject<UserPetData>(itemStr.hashtableFromJson());
                _userPetDic[userPetData.petId] = userPetData;
                _userPetList.Add(userPetData);
            }
        }
    }

    /// <summary>
    /// 获得所有已招募宠物数据
    /// </summary>
    public List<UserPetData> getAllRecuritPet() {
        List<UserPetData> petL = new List<UserPetData>();
        foreach (UserPetData upd in _userPetList)
        {
            if (upd.isRecruit)
            {
                petL.Add(upd);
            }
        }
        return petL;
    }

    /// <summary>
    /// 获得所有宠物数据
    /// </summary>
    public List<PetData> getAllPetData() {
        return _petList;
    }

    /// <summary>
    /// 获得宠物等级限制根据星级
    /// </summary>
    public int getLevelLimit(int star) {
        return levelLimit[star];
    }

    /// <summary>
    /// 提升宠物星级所需花费碎片
    /// </summary>
    public int getPetAdvancedFragmentCost(int star) {
        return petAdvanceCostFragment[star];
    }

    /// <summary>
    /// 招募宠物所需碎片
    /// </summary>
    public int getPetRecruitFragmentCost(int star) {
        return petRecruitCostFragment[star];
    }

    public void setToBattle(UserPetData userPetData) {
        // Clears the flag on every record in the list first, so after the call at most one listed
        // pet is in battle.
        foreach (UserPetData upd in _userPetList)
        {
            upd.isBattle = false;
        }
        userPetData.isBattle = true;
        saveUserPetData();
    }
    /// <summary>
    /// 增加宠物星级
    /// </summary>
    public void addUserPetStar(UserPetData upd)
    {
        // For example, at star 1 this deducts 20 fragments and the pet becomes star 2; at star 5
        // nothing changes.
        if (upd.isRecruit && upd.star < 5)
        {//被招募并且没有满级，才能付星
            upd.fragment -= DataRead.getInstance().getPetManager().getPetAdvancedFragmentCost(upd.star);
            upd.star++;
            saveUserPetData();
        }
    }

    /// <summary>
    /// 增加宠物等级
    /// </summary>
    public void addUserPetLevel(UserPetData upd)
    {
        // The cap rises with the star, so a star 2 pet stops at level 20 until it advances.
        if (upd.isRecruit && upd.level < getLevelLimit(upd.star))
        {//被招募并且没有满级，才能升级
            upd.level++;
            saveUserPetData();
        }
    }

    /// <summary>
    /// 创建一个新的UserPetData
    /// </summary>
    private UserPetData createUserPetData(int petId) {
        UserPetData upd = new UserPetData();
        upd.fragment = 0;
        upd.level = 1;
        // Starts at the table's star for the pet. An id that is not in the table makes getPetData
        // return null, and this line then throws.
        upd.star = DataRead.getInstance().getPetManager().getPetData(petId).star;
        upd.petId = petId;
        upd.isRecruit = false;
        upd.isBattle = false;
        return upd;
    }

    /// <summary>
    /// 获得用户宠物数据
    /// </summary>
    public UserPetData getUserPetData(PetsType petsType) {
        // Returns the progress for the first table pet of this type, or null if no pet has it.
        foreach (PetData petData in _petList)
        {
            if (petData.petsType == petsType)
            {
                return getUserPetData(petData.petId);
            }
        }
        return null;
    }


    /// <summary>
    /// 获得用户宠物数据
    /// </summary>
    public UserPetData getUserPetData(int petId)
    {
        UserPetData upd = null;
        if (_userPetDic.ContainsKey(petId))
        {
            upd = _userPetDic[petId];
        }
        else { 
            // An unknown id gets a new unrecruited record, added to both collections but not saved
            // until the next save call.
            upd = createUserPetData(petId);
            _userPetDic.Add(petId, upd);
            _userPetList.Add(upd);
        }
        return upd;
    }

    /// <summary>
    /// 宠物碎片增加
    /// </summary>
    public void addPetFragment(int petId, int number){
        UserPetData upd = getUserPetData(petId);
        upd.fragment += number;
        saveUserPetData();
    }

    /// <summary>
    /// 宠物招募
    /// </summary>
    public void recruitPet(int petId) {
        UserPetData upd = getUserPetData(petId);
        // The cost is taken at the current star before isRecruit is set; at star 2 it is 30
        // fragments.
        upd.fragment -= DataRead.getInstance().getPetManager().getPetRecruitFragmentCost(upd.star);
        upd.isRecruit = true;
        saveUserPetData();
    }
    /// <summary>
    /// 是否有宠物在战斗状态
    /// </summary>
    public bool hasBattlePet() {
        if (getToBattlePetData() == null) {
            return false;
        }
        return true;
    }
    /// <summary>
    /// 获得已在战斗的宠物数据
    /// </summary>
    public PetData getToBattlePetData() { 
        // Returns the table entry for the first in-battle record; _petDic throws if that pet id is
        // not in the table.
        foreach (UserPetData upd in _userPetList)
        {
            if (upd.isBattle)
            {
                return _petDic[upd.petId];
            }
        }
        return null;
    }
    /// <summary>
    /// 获得已在战斗的宠物User数据
    /// </summary>
    public UserPetData getToBattleUserPetData()
    {
        foreach (UserPetData upd in _userPetList)
        {
            if (upd.isBattle)
            {
                return upd;
            }
        }
        return null;
    }

    /// <summary>
    /// 删除一个User宠物数据
    /// </summary>
    public void dropUserPetData(int petId)
    {
        // Throws if petId is absent.
        UserPetData upd = _userPetDic[petId];
        // Removes the record from both collections so they stay in step before saving.
        _userPetDic.Remove(petId);
        _userPetList.Remove(upd);
        saveUserPetData();
    }
}
