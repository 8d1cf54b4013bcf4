/*
 * Describes one row of the equipment table: stats, type, quality, fragment links, sell price and
 * level requirement, filled in field by field by EquipDataManager. An item's game object is loaded
 * from the path Equips/ plus the model name, and its Equips component is initialised before use.
 * CompareTo orders rows by equipExp, ascending.
 */
using UnityEngine;
using System;

/// <summary>
/// 这是装备的语言，游戏的数据的索引表的形式，而不是装备的的属性
/// </summary>
public class EquipData : IComparable<EquipData> {
    public int id;//装备的ID
    public string name;//装备的名字
    public string model;//装备的模型
    public int danmageDown;//装备的伤害的下限
    public int danmageUp;
    public int magicDanmageDown;
    public int magicDanmageUp;
    public int hp;
    public int str;
    public int agi;//2敏捷
    public int mag;
    public int sta;
    public int expMult;//经验倍率
    public int cirtRate;//暴击率

    public int equipExp;//装备自身的经验——经验碎片是可以不断合成的
    public string[] careers;//什么职业可以使用

    public EquipType equipType;//装备类型
    public int quality;//装备的质量，等级
    public int fragmentTotal;//剩余碎片份数，总共分成了多少份
    public int fragmentEquipId;//碎片对应的装备ID
    /// <summary>
    /// EquipDataManager overwrites this on an equipment row with the id of the fragment whose
    /// fragmentEquipId names that row.
    /// </summary>
    public int resolvedFragmentId;//分解碎片装备ID
    public int sellValue;//出售金币
    public int useLevel;//需求等级
    /// <summary>
    /// 装备对应的物体
    /// </summary>
    private GameObject _equipCube;

    /// <summary>
    /// 由模型获取装备的对象
    /// </summary>
    /// <returns></returns>
    public GameObject getEquipCube() {
        GameObject equipCube = DataRead.getInstance().getGameObj("Equips/" + model);
        Equips equip = equipCube.GetComponent<Equips>();
        if (equip != null) {
            //根据装备原始的模型-动态生成装备
            equip.Init();
        }
        return equipCube;
    }

    public Equips getEquips() {
        return getEquipCube().GetComponent<Equips>();
    }

    public GameObject getEquipCubeClone() {
        // Clones the loaded object and initialises the clone's own Equips component, so the clone
        // must carry that component.
        GameObject equipCubeClone = GameObject.Instantiate(getEquipCube());
        Equips equip = equipCubeClone.GetComponent<Equips>();
        equip.Init();

        return equipCubeClone;
    }

    //获取物品精灵图层
    public Sprite getEquipIconSprite() {
        return getEquipCube().GetComponent<SpriteRenderer>().sprite;
    }

    public int CompareTo(EquipData obj) {
        if (obj.equipExp > this.equipExp) {
            return -1;
        } else if (obj.equipExp < this.equipExp) {
            return 1;
        } else {
            return 0;
        }
    }
}
