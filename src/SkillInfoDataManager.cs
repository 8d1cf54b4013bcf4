/*
 * Loads per-level skill rows keyed by skill type and level, and records the highest level seen for
 * each skill type. SkillInfoData reads its maxLevel back through DataRead.getInstance(), and its
 * description puts value into a fixed text for each skill. getType turns a character and a skill
 * slot into the PlayerSkillType used for lookups.
 */
using System.Collections;
using System.Collections.Generic;
using System;

public class SkillInfoData {
    public int id;
    public PlayerSkillType skillType;
    public String name;
    public int level;
    /// <summary>
    /// 技能公式参数
    /// </summary>
    public int value;
    public int upCost;
    public int unlockLevel;

    /// <summary>
    /// 最大等级
    /// </summary>
    public int maxLevel {
        get {
            // Goes through the shared manager instance, so it throws KeyNotFoundException when
            // that manager has no rows for this skill type.
            return DataRead.getInstance().getSkillInfoDataManager().getSkillMaxLevel(skillType);
        }
    }

    public string description {
        get {
            string des = string.Empty;
            // value is shown as a percentage; for example, 150 for warrior_skill01 reads as 150%
            // of normal attack. Any type not listed, such as none, gives an empty string.
            switch (skillType)
            {
                case PlayerSkillType.warrior_skill01:
                    {
                        des = "对随机一名敌人造成相当于普通攻击力" + value + "%的伤害";
                        break;
                    }
                case PlayerSkillType.warrior_skill02:
                    {
                        des = "为所有友方增加一个护盾，伤害减少 " + value + "%";
                        break;
                    }
                case PlayerSkillType.warrior_skill03:
                    {
                        des = "为英雄提供额外的" + value + "%的耐力加成";
                        break;
                    }
                case PlayerSkillType.Archer_skill01:
                    {
                        des = "对随机一名敌人造成3次" + value + "%的攻击的伤害，暴击几率提升为敏捷的1/3";
                        break;
                    }
                case PlayerSkillType.Archer_skill02:
                    {
                        des = "对所有的敌人照成" + value + "%的普通攻击的伤害，暴击几率提升为敏捷的1/3";
                        break;
                    }
                case PlayerSkillType.Archer_skill03:
                    {
                        des = "为英雄提供额外的" + value + "%的敏捷加成";
                        break;
                    }
                case PlayerSkillType.Mage_skill01:
                    {
                        des = "连续发射八个对随机敌人照成" + value + "%伤害的小火球";
                        break;
                    }
                case PlayerSkillType.Mage_skill02:
                    {
                        des = "对随机一个敌人照成" + value + "%的伤害并且冰冻他一回合";
                        break;
                    }
                case PlayerSkillType.Mage_skill03:
                    {
                        des = "为英雄提供额外的" + value + "%智力加成";
                        break;
                    }
                case PlayerSkillType.Assassin_skill01:
                    {
                        des = "对随机一名敌人照成" + value + "%的伤害，并有几率偷取一定的金币";
                        break;
                    }
                case PlayerSkillType.Assassin_skill02:
                    {
                        des = "对随机一名敌人造成" + value + "%的伤害，并有几率照成秒杀（对BOSS无效）";
                        break;
                    }
                case PlayerSkillType.Assassin_skill03:
                    {
                        des = "为英雄提供额外的" + value + "%的力量加成";
                        break;
                    }
            }

            return des;

        }
    }

}

public class SkillInfoDataManager
{
    private Dictionary<string, SkillInfoData> _skillInfoMap;
    private Dictionary<PlayerSkillType, int> _skillMaxLevelMap;
    public SkillInfoDataManager(Hashtable data) {
        _skillInfoMap = new Dictionary<string, SkillInfoData>();
        _skillMaxLevelMap = new Dictionary<PlayerSkillType, int>();
        foreach (DictionaryEntry entry in data)
		{
            List<SkillInfoData> skillInfoList = new List<SkillInfoData>();

            Hashtable hashtable = ObjectConvertor<Object>.Object2Hashtable(entry.Value);
            SkillInfoData sid = new SkillInfoData();
            Type type = sid.GetType();
            foreach (DictionaryEntry subEntry in hashtable)
			{
                // Each row key must match a public SkillInfoData field name; otherwise SetValue is
                // called on null and throws.
                type.GetField(subEntry.Key.ToString()).SetValue(sid, subEntry.Value);
            }
            // The key joins the enum name and the level, so warrior_skill01 at level 3 gives
            // "warrior_skill01_3". A repeated pair keeps the last row.
            string mkey = sid.skillType.ToString() + "_" + sid.level.ToString();
            _skillInfoMap[mkey] = sid;
            //标记最大等级
            if (!_skillMaxLevelMap.ContainsKey(sid.skillType))
            {
                // The first row of a type sets its maximum and later rows can only raise it, so
                // rows for levels 1, 3 and 2 leave 3.
                _skillMaxLevelMap[sid.skillType] = sid.level;
            }
            else {
                int maxLevel = _skillMaxLevelMap[sid.skillType];
                if (maxLevel < sid.level) {
                    _skillMaxLevelMap[sid.skillType] = sid.level;
                }
            }
        }
    }

    public SkillInfoData getSkillInfoData(PlayerSkillType skillType, int level){
        string key = skillType.ToString() + "_" + level.ToString();
        // Returns null when that skill and level are not in the table.
        if (_skillInfoMap.ContainsKey(key))
        {
            return _skillInfoMap[key];
        }
        return null;
    }

    public SkillInfoData getSkillInfoData(Characters characters, SkillType type, int level) {
        // A character that is not handled maps to none, and the lookup then returns null unless
        // the table has a none row at that level.
        return getSkillInfoData(getType(characters, type), level);
    }

    /// <summary>
    /// 获得技能最大等级
    /// </summary>
    public int getSkillMaxLevel(PlayerSkillType skillType) {
        // Throws KeyNotFoundException for a skill type with no rows.
        return _skillMaxLevelMap[skillType];
    }

    /// <summary>
    /// 获得技能枚举
    /// </summary>
    public PlayerSkillType getType(Characters characters, SkillType type) {
        switch (characters)
        {
            case Characters.Warrior:
                {
                    // Any slot other than Skill01 and Skill02 falls to the third skill, and the
                    // same holds for each character below.
                    if (type == SkillType.Skill01)
                    {
                        return PlayerSkillType.warrior_skill01;
                    }
                    else if (type == SkillType.Skill02)
                    {
                        return PlayerSkillType.warrior_skill02;
                    }
                    else {
                        return PlayerSkillType.warrior_skill03;
                    }
                }
            case Characters.Archer:
                {
                    if (type == SkillType.Skill01)
                    {
                        return PlayerSkillType.Archer_skill01;
                    }
                    else if (type == SkillType.Skill02)
                    {
                        return PlayerSkillType.Archer_skill02;
                    }
                    else
                    {
                        return PlayerSkillType.Archer_skill03;
                    }
                }
            case Characters.Mage:
                {
                    if (type == SkillType.Skill01)
                    {
                        return PlayerSkillType.Mage_skill01;
                    }
                    else if (type == SkillType.Skill02)
                    {
                        return PlayerSkillType.Mage_skill02;
                    }
                    else
                    {
                        return PlayerSkillType.Mage_skill03;
                    }
                }
            case Characters.Assassin:
                {
                    if (type == SkillType.Skill01)
                    {
                        return PlayerSkillType.Assassin_skill01;
                    }
                    else if (type == SkillType.Skill02)
                    {
                        return PlayerSkillType.Assassin_skill02;
                    }
                    else
                    {
                        return PlayerSkillType.Assassin_skill03;
                    }
                }
        }
        // Characters outside the four handled cases return none.
        return PlayerSkillType.none;
    }
}
