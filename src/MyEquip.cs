/*
 * Represents one owned piece of equipment: its model name, a unique id, the upgrade experience
 * gained and a star count, saved as JSON under myEquip_ plus the id. Static table data comes
 * through getEquipData by model name. Level, experience and attribute values are worked out on
 * every read from UpEquipDataManager, using the item's quality and upExp. getProperty applies
 * per-level percentage boosts to damage, hp and crit and a star multiplier to the other stats, and
 * getPower sums the result into one number.
 */
using UnityEngine;
using System;
using JsonFx.Json;

//用户的属性的表现形式
public class MyEquip {
    private EquipData _equipData;
    private static MyEquip _testEquip;

    private int[] advanceCostGolds = new int[] { 1000, 2000, 3000, 4000, 5000 };
    private int[] advanceCostFragments = new int[] { 10, 20, 30, 50, 100 };

    //用装备的模型来索引
    [JsonSerializable("equipModel")]
    public string equipModel { get; set; }
    //品装备的ID,用户的ID
    [JsonSerializable("Id")]
    public string Id { get; set; }
    //总共升级了多少	
    [JsonSerializable("upExp")]
    public int upExp { get; set; }
    //增加了升级得星
    [JsonSerializable("star")]
    public int star { get; set; }

    public EquipData getEquipData() {
        // Ids equal to test always reload by model, because getTestMyEquip reuses one shared
        // object whose model can change between calls.
        if (_equipData == null || Id == "test") {
            _equipData = DataRead.getInstance().getEquipDataManager().getEquipDataByModel(equipModel);
        }
        return _equipData;
    }

    public static MyEquip getTestMyEquip(string modelName) {
        // Returns the same static object on every call, reset to the given model with zero upExp;
        // star keeps its earlier value.
        if (_testEquip == null) { _testEquip = new MyEquip(); }
        _testEquip.equipModel = modelName;
        _testEquip.upExp = 0;
        _testEquip.Id = "test";
        return _testEquip;
    }

    //获得一个测试压装备
    public MyEquip testMyEquip(int testUpExp) {
        // Copies id and model with a chosen upExp so that level and stats can be previewed without
        // changing this record; the copy has star 0 and is not saved here.
        MyEquip testEquip = new MyEquip();
        testEquip.Id = this.Id;
        testEquip.upExp = testUpExp;
        testEquip.equipModel = this.equipModel;
        return testEquip;
    }

    public void addExp(int addExpValue) {
        upExp += addExpValue;
        saveMyEquipData();
    }

    /// <summary>
    /// Stars cap at 5; the two advance cost arrays hold the steps from stars 0 to 4.
    /// </summary>
    public void addStar() {
        star++;
        star = star >= 5 ? 5 : star;
        saveMyEquipData();
    }

    public ExtraProperty getProperty() {
        return getProperty(getEquipData(), level, star);
    }

    public static ExtraProperty getProperty(EquipData equip, int level, int star) {
        ExtraProperty ep = new ExtraProperty();
        ep.Init(equip);
        for (int i = 1; i <= level; i++) {
            //每一级增加属性百分比
            float addProperty = getAddPro(level) / 100f + 1;
            ep.danmage.x = (float)Math.Ceiling(ep.danmage.x * addProperty);
            ep.danmage.y = (float)Math.Ceiling(ep.danmage.y * addProperty);
            ep.magicDanmage.x = (float)Math.Ceiling(ep.magicDanmage.x * addProperty);
            ep.magicDanmage.y = (float)Math.Ceiling(ep.magicDanmage.y * addProperty);
            ep.hp = (int)Math.Ceiling(ep.hp * addProperty);
            ep.cirtRate = (float)Math.Ceiling(ep.cirtRate * addProperty);
        }
        // Stars scale the other stats linearly; for example, 3 stars gives a factor of 1.6, so str
        // 10 becomes 16.
        float starMultProperty = 1 + 0.2f * star;
        ep.expMult = (float)Math.Ceiling(ep.expMult * starMultProperty);
        ep.str = (int)Math.Ceiling(ep.str * starMultProperty);
        ep.agi = (int)Math.Ceiling(ep.agi * starMultProperty);
        ep.mag = (int)Math.Ceiling(ep.mag * starMultProperty);
        ep.sta = (int)Math.Ceiling(ep.sta * starMultProperty);
        return ep;
    }

    public int getPower() {
        var ep = getProperty();//用户的属性
        // hp counts one fifth, by integer division, and only the upper damage bounds are added.
        // For example, sta 5, str 10, damage max 20 and hp 50, with the rest 0, give 45.
        return ep.sta + ep.str + ep.agi + ep.mag + (int)ep.danmage.y + ep.hp / 5
            + (int)ep.magicDanmage.y;
    }

    /// <summary>
    /// The cost of the next star, indexed by star, so star must be 0 to 4; ShowItemAdvanced reads
    /// it only below the cap of 5.
    /// </summary>
    public int advanceCostGold {
        get {
            return advanceCostGolds[star];
        }
    }

    public int advanceCostFragment {
        get {
            return advanceCostFragments[star];
        }
    }

    //得到总共的经验，这个可以转化为多少的材料经验
    public int totalExp {
        get {
            return getEquipData().equipExp + upExp;
        }
    }
    //这件装备可以增加的经验
    public int convertExp {
        get {
            return (int)(totalExp * 1.0f);
        }
    }

    //当前等级
    public int level {
        get {
            return DataRead.getInstance().getUpEquipDataManager().getLevel(getEquipData().quality, upExp);
        }
    }
    //最大等级
    public int maxLevel {
        get {
            return DataRead.getInstance().getUpEquipDataManager().getMaxLevel();
        }
    }


    //下一级还需要的经验
    public int upLevelNeedExp {
        get {
            return DataRead.getInstance().getUpEquipDataManager().getLevelUpExp(getEquipData().quality, level);
        }
    }

    //当前级别已有的经验
    public int currentLevelExp {
        // Experience into the current level is upExp minus the total for all levels below it. For
        // example, upExp 150 at level 3, with levels 1 and 2 costing 50 each, gives 50.
        get {
            //获取当前级别
            int nowLevel = this.level;
            //如果当前级别等任1
            if (nowLevel <= 1) {
                //等去当前总经验
                return this.upExp;
            }
            //否则返回，总的经验值减去上一级升级需要的经验，剩下的就是当前级别的经验了
            return upExp - DataRead.getInstance().getUpEquipDataManager().getTotalUpExp(getEquipData().quality, nowLevel - 1);
        }
    }

    public int upAlsoNeedExp {
        get {
            //获取当前级别
            int nowLevel = this.level;
            if (nowLevel >= maxLevel) {
                return 0;
            }
            // The experience still needed is the total cost of levels 1 through the current one
            // minus upExp; at the maximum level it is 0.
            return DataRead.getInstance().getUpEquipDataManager().getTotalUpExp(getEquipData().quality, nowLevel) - upExp;
        }
    }


    //给定一个等级，获取提升倍数
    public static int getAddPro(int level) {
        return DataRead.getInstance().getUpEquipDataManager().getAddPro(level);
    }

    public void saveMyEquipData() {
        if (DataRead.getInstance().getEquipDataManager().hasMyEquipById(Id)) {
            // Written only while the manager lists this id, so a record removed from the list is
            // not recreated by a later save.
            string val = JsonSerializer.ObjectToHashtable(this).toJson();
            TactilePlayerData.SetString(getKey(Id), val);
        }
    }
    //删除人物的装备
    public void delMyEquipData() {
        TactilePlayerData.DeleteKey(getKey(Id));
    }

    public static MyEquip getMyEquipData(string id) {
        if (TactilePlayerData.HasKey(getKey(id))) {
            string val = TactilePlayerData.GetString(getKey(id), null);
            if (val != null && val.Length > 0) {
                return JsonSerializer.HashtableToObject<MyEquip>(val.hashtableFromJson());
            }
        }
        return null;
    }

    private static string getKey(string id) {
        return "myEquip_" + id;
    }
}
