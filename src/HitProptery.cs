public class HitProptery {
    public HitType type;            //打击类型
    public HitEffectType effectType;    //打击特效类型
    public bool isCrit;             //暴击与否
    public bool isFrozen;           //击杀后冻结
    public bool isKill;
    public int danmage;

    /// <summary>
    /// Type defaults to attack; flags start false and danmage at 0.
    /// </summary>
    public HitProptery(HitType hitType = HitType.attack) {
        type = hitType;
    }
}
