/// <summary>
/// A hero's skill as the game sees it: the saved level of (hero, skill) joined with the rows of
/// the skill table. The row of level L holds the skill's value at L, the cost in skill stones
/// (diamonds) of reaching L from L-1 (for L = 1 that is the unlock price) and the hero level L
/// needs. Level 0 means locked. Skill01 of every hero and the Warrior's Skill02 (the shield of his
/// buff, 先临时设置为永久解锁) start unlocked at level 1; the saved level is kept under
/// hero + skill + "Level", e.g. "ArcherSkill02Level".
/// </summary>
public class SkillData
{
    /// <summary>
    /// Multiplier from the table value in percent: 120 gives 1.2 (damage), 25 gives 0.25 (shield,
    /// Skill03 stat bonus). A locked skill reports its level 1 value.
    /// </summary>
    public float skill;
    public string name;
    public string info;
    /// <summary>
    /// Description of the next level; empty at the last level.
    /// </summary>
    public string nextInfo;
    public int level;
    /// <summary>
    /// Price of the next level (of unlocking when locked); 0 at the last level.
    /// </summary>
    public int cost;
    public bool isLock;
    public string spriteName;

    public SkillData(Characters characters, SkillType skillType)
    {
        SkillInfoDataManager manager = DataRead.getInstance().getSkillInfoDataManager();
        PlayerSkillType type = manager.getType(characters, skillType);
        level = GetLevel(characters, skillType);
        isLock = level <= 0;
        spriteName = type.ToString();

        SkillInfoData current = manager.getSkillInfoData(type, isLock ? 1 : level);
        SkillInfoData next = manager.getSkillInfoData(type, level + 1);
        if (current != null)
        {
            skill = current.value / 100f;
            name = current.name;
            info = current.description;
        }
        nextInfo = next != null ? next.description : string.Empty;
        cost = next != null ? next.upCost : 0;
    }

    /// <summary>
    /// Buys level 1 of a locked skill.
    /// </summary>
    public void UnLock(Characters characters, SkillType skillType)
    {
        if (!isLock)
            return;
        Upgrade(characters, skillType);
    }

    /// <summary>
    /// Buys the next level of an unlocked skill, up to the last level in the table.
    /// </summary>
    public void LevelUp(Characters characters, SkillType skillType)
    {
        if (isLock)
            return;
        Upgrade(characters, skillType);
    }

    /// <summary>
    /// Refused without a next row, below the row's hero level, or without the diamonds; otherwise
    /// pays, saves level + 1 and counts a Skill_Up mission step.
    /// </summary>
    private void Upgrade(Characters characters, SkillType skillType)
    {
        SkillInfoDataManager manager = DataRead.getInstance().getSkillInfoDataManager();
        SkillInfoData next = manager.getSkillInfoData(manager.getType(characters, skillType), level + 1);
        if (next == null)
            return;
        int heroLevel = 1 + PlayerProptery.GetInt(characters, PlayerKeyType.lv);
        if (heroLevel < next.unlockLevel)
        {
            PromptView.promptTo("提示", "英雄等级达到" + next.unlockLevel + "级才能学习", "确 定");
            return;
        }
        if (PlayerData.MyDiamonds < next.upCost)
        {
            SmallTipsManager.OnShowSmallTip(SmallTipType.NotEnoughSkillStones);
            return;
        }
        PlayerData.SaveDiamonds(0, next.upCost, DiamondCost.UpgradeSkill, characters.ToString() + "-" + skillType.ToString());
        TactilePlayerData.SetInt(GetKey(characters, skillType), level + 1);
        MissionManager.addMissionProgress(TaskType.Skill_Up, 1);
    }

    private static int GetLevel(Characters characters, SkillType skillType)
    {
        int defaultLevel = 0;
        if (skillType == SkillType.Skill01 || (characters == Characters.Warrior && skillType == SkillType.Skill02))
        {
            defaultLevel = 1;
        }
        return TactilePlayerData.GetInt(GetKey(characters, skillType), defaultLevel);
    }

    private static string GetKey(Characters characters, SkillType skillType)
    {
        return characters.ToString() + skillType.ToString() + "Level";
    }
}
