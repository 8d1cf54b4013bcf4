/*
 * Computes and saves one character's stats. The base stats passed to the constructor are added to
 * points saved through TactilePlayerData, under keys built from the character name and a
 * PlayerKeyType. LoadDate reads those points, applies the Skill03 passive multiplier and
 * recomputes the experience target, and the derived values are then rebuilt from the result. hp is
 * five per stamina, physical damage spans strength/2 to strength, magic damage spans magic/2 to
 * magic, and crit and dodge grow with agility up to their caps. Equipment bonuses live in
 * ExtraProperty and enter only through RefreshData. The hit builders roll crits and damage from
 * these values for attacks, heals and skills.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class PlayerProptery
{

    /// <summary>
    /// Its name prefixes every saved key, and it selects the Skill03 bonus and the skill hit rules.
    /// </summary>
    private Characters characters;

    /// <summary>
    /// Caps, in percent, on crit and dodge chance.
    /// </summary>
    private const int const_cirtMax = 75;
    private const int const_dodgeMax = 50;

    /// <summary>
    /// Base stats from the constructor. RefreshData rebuilds the current stats from these plus
    /// equipment and saved points.
    /// </summary>
    private int def_str;
    private int def_agi;
    private int def_mag;
    private int def_Sta;

    [HideInInspector]
    public int strength;
    [HideInInspector]
    public int agility;
    [HideInInspector]
    public int magic;
    [HideInInspector]
    public int stamina;

    /// <summary>
    /// Saved as lv - 1, so a missing key reads back as level 1.
    /// </summary>
    public int lv;
    public float exp;
    public float hp;
    public float hpMax;
    public Vector2 danmage;
    public float critRate;
    public float dodgeRate;
    public Vector2 magicDanmage;
    public float sp;
    public int spPoints;
    public float shield;

    /// <summary>
    /// Experience needed for the next level, set by SetTargetExp.
    /// </summary>
    public int targetExp;

    [HideInInspector]
    public float skillMult;

    public ExtraProperty extraProperty = new ExtraProperty();

    /// <summary>
    /// The constructor builds the derived values without extraProperty and without its crit bonus.
    /// Equipment takes effect only after RefreshData or SetExtraProperty.
    /// </summary>
    public PlayerProptery(Characters _characters ,int defaultStr, int defaultAgi, int defaultMag, int defaultSta,bool refreshCombatPower=true)
    {
        def_str = defaultStr;
        def_agi = defaultAgi;
        def_mag = defaultMag;
        def_Sta = defaultSta;

        strength = defaultStr;
        agility = defaultAgi;
        magic = defaultMag;
        stamina = defaultSta;
        characters = _characters;
        LoadDate(refreshCombatPower);
        // Example: stamina 20 gives hp 100, and strength 15 gives damage (7, 15) because strength
        // / 2 is integer division.
        hp = stamina * 5;
        hpMax = hp;
        danmage = new Vector2(strength / 2, strength / 1);
        critRate = getCirtRate();
        dodgeRate = getDodgeRate();
        magicDanmage = new Vector2(magic / 2, magic / 1);
    }

    /// <summary>
    /// Sums i * 15 for i from lv down to 0, which is 15 * lv * (lv + 1) / 2. Level 1 needs 15,
    /// level 2 needs 45 and level 3 needs 90.
    /// </summary>
    private void SetTargetExp()
    {
        targetExp = 0;
        for (int i = lv; i >= 0; i--)
        {
            targetExp += i * 15;
        }
    }

    private float getCirtRate()
    {
        // Agility 100 gives 2 + 15 = 17 percent. The 75 cap is first reached at agility 487, where
        // 2 + 73.05 = 75.05.
        float cirt = 2f + (agility) * 0.15f;
        if (cirt >= const_cirtMax)
        {
            cirt = const_cirtMax;
        }
        return cirt;
    }

    private float getDodgeRate()
    {
        // Dodge reaches the 50 cap at agility 480, where 2 + 48 = 50.
        float dodge = 2f + agility * 0.1f;
        if (dodge>=const_dodgeMax)
        {
            dodge = const_dodgeMax;
        }
        return dodge;
    }

    /// <summary>
    /// Adds the saved points onto whatever the stat fields already hold, so callers must reset
    /// those fields to their base values first, as the constructor and RefreshData do. It also
    /// reloads lv, exp and spPoints from storage.
    /// </summary>
    private void LoadDate(bool refreshCombatPower = true)
    {
        lv = 1 + GetInt(PlayerKeyType.lv);
        strength += GetInt(PlayerKeyType.str);
        agility += GetInt(PlayerKeyType.agi);
        magic += GetInt(PlayerKeyType.mag);
        stamina += GetInt(PlayerKeyType.sta);
        exp = GetInt(PlayerKeyType.exp);
        spPoints = GetInt(PlayerKeyType.spPoint);


        SkillData skill03 = new SkillData(characters, SkillType.Skill03);
        // An unlocked Skill03 scales one class stat by 1 + skill, truncated to int. For a Warrior,
        // a skill of 0.2 turns stamina 50 into 60.
        if (!skill03.isLock)
        {
            switch (characters)
            {
                case Characters.Warrior:
                    stamina = (int)((1 + skill03.skill) * stamina);
                    break;
                case Characters.Archer:
                    agility = (int)((1 + skill03.skill) * agility);
                    break;
                case Characters.Mage:
                    magic = (int)((1 + skill03.skill) * magic);
                    break;
                case Characters.Assassin:
                    strength = (int)((1 + skill03.skill) * strength);
                    break;
                default:
                    break;
            }
        }

        SetTargetExp();
        // When refreshCombatPower is false, the loaded stats are not published to
        // CombatPowerManager.
        if (refreshCombatPower)
        {
            int combatPower = getCombatPower();
            CombatPowerManager.SetCombatPower(characters, combatPower);
        }

    }

    public int getCombatPower()
    {
        // Sums the four stats, the upper bounds of equipment damage and magic damage, and one
        // point per 5 bonus hp (integer division).
        return strength + agility + magic + stamina + (int)(extraProperty.danmage.y) + (extraProperty.hp/5) + (int)(extraProperty.magicDanmage.y);
    }

    public void RefreshData()
    {
        // Resetting to base plus equipment before LoadDate means equipment stats are also scaled
        // by the Skill03 multiplier. hp is refilled to the new maximum.
        strength = def_str + extraProperty.str;
        agility = def_agi + extraProperty.agi;
        magic = def_mag + extraProperty.mag;
        stamina = def_Sta + extraProperty.sta;
        LoadDate();
        hp = stamina * 5 + extraProperty.hp;
        hpMax = hp;
        danmage = new Vector2(strength / 2, strength / 1) + extraProperty.danmage;
        critRate = getCirtRate() + extraProperty.cirtRate;
        // dodgeRate gets no equipment bonus, unlike critRate.
        dodgeRate = getDodgeRate();
        magicDanmage = new Vector2(magic / 2, magic / 1) + extraProperty.magicDanmage;
    }

    public void addExp(float _exp)
    {
        exp += _exp;

        // Loops so that one large gain can cross several levels, and each LevelUp raises
        // targetExp. Example: at level 1 (target 15), gaining 50 levels up to 2 with 35 left over,
        // which is below the new target of 45.
        while (exp >= targetExp)
        {
            exp = exp - targetExp;
            LevelUp();
        }
        SetInt(PlayerKeyType.exp, (int)exp);
    }

    /// <summary>
    /// Coroutine that spreads _exp evenly over duration seconds by adding each frame's share. On
    /// reaching the target it calls the callback before LevelUp and drops any overflow by zeroing
    /// exp. exp is saved only once the time runs out.
    /// </summary>
    public IEnumerator ExpResult(float _exp, float duration, Action LevelUpCallBack)
    {
        float targetTime = duration;
        while (duration > 0)
        {
            duration -= Time.deltaTime;
            exp += _exp * Time.deltaTime / targetTime;
            if (exp >= targetExp)
            {
                LevelUpCallBack();
                LevelUp();
                exp = 0;
            }
            yield return null;
        }
        SetInt(PlayerKeyType.exp, (int)exp);
    }

    public bool HasDodgeWodk()
    {
        // Float Random.Range spans 0 to 100, so dodgeRate acts as a percent chance.
        return UnityEngine.Random.Range(0f, 100f) < dodgeRate;
    }

    /// <summary>
    /// Warrior falls through to 0, consistent with IsUnlock treating Warrior as always unlocked.
    /// </summary>
    public int UnlockPrice()
    {
        int point = 0;
        switch (characters)
        {
            case Characters.Archer:
                point = 2000;
                break;
            case Characters.Mage:
                point = 2000;
                break;
            case Characters.Assassin:
                point = 2000;
                break;
            default:
                break;
        }
        return point;
    }
    public bool IsUnlock()
    {
        if (characters== Characters.Warrior)
        {
            return true;
        }

        // The flag is saved under the character name followed by isUnlock, and 1 means unlocked.
        if (TactilePlayerData.GetInt(characters.ToString() + "isUnlock") == 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public void UnlockPlayer()
    {
        TactilePlayerData.SetInt(characters.ToString() + "isUnlock", 1);
        RefreshData();
    }


    /// <summary>
    /// Each level grants one stat point and saves lv - 1, which matches LoadDate's 1 + stored
    /// value.
    /// </summary>
    private void LevelUp()
    {
        AudioManager.OnAudioPlay("PlayerLevelUp");
        lv++;

        TeamLevelManager.SetTeamLevel(lv);

        //set hero gift when lv=5
        if (lv == 5)
        {
            HeroGfitManager.setShowHeroGiftWhenLevelUp5(ShowPanelRuleStatus.CanShow);
        }

        spPoints++;
        SetInt(PlayerKeyType.lv, (lv - 1));
        SetInt(PlayerKeyType.spPoint, spPoints);
        SetTargetExp();
        SpTipManager.SetSp();
        // HighestLevel is one key shared by all characters and is reported only when exceeded.
        if (lv > TactilePlayerData.GetInt("HighestLevel"))
        {
            TactilePlayerData.SetInt("HighestLevel", lv);
            MyGameCenter.ReportHighestLevel(lv);
        }
    }


    public void SetSp(bool isHurt = false, int _danmage = 0)
    {
        if (isHurt)
        {
            // Damage adds sp as a percent of half of max hp: with hpMax 200, taking 25 adds 25.
            // Without damage, each call adds 30. sp is capped at 100.
            float danmageMax = hpMax / 2;
            float percent = (_danmage / danmageMax) * 100;
            sp += percent;
        }
        else
        {
            sp += 30;
        }
        if (sp >= 100)
        {
            sp = 100;
        }
    }

    public void SetHp(HitProptery hit)
    {
        if (hit.type == HitType.attack)
        {
            // An attack always removes at least 1 hp, and hit.danmage is raised to 1 for that.
            // Heals are capped at hpMax, while attacks can take hp below zero.
            if (hit.danmage <= 0)
            {
                hit.danmage = 1;
            }
            hp -= hit.danmage;
        }
        else
        {
            hp += hit.danmage;
            if (hp >= hpMax)
            {
                hp = hpMax;
            }
        }
    }

    public void SetExtraProperty(ExtraProperty extra)
    {
        extraProperty = extra;
        RefreshData();
    }

    /// <summary>
    /// Builds a fresh total from the equipped item of each equip type, skipping empty slots, and
    /// applies it through SetExtraProperty.
    /// </summary>
    public void LoadExtraProperty()
    {
        ExtraProperty newExtra = new ExtraProperty();
        EquipType[] types = PlayerEquipData.getEquipTypes();
        int length = types.Length;
        for (int i = 0; i < length; i++)
        {
            EquipType type = types[i];
            MyEquip myEquip = DataRead.getInstance().getPlayerEquipManager().getMyEquipByEquipType(characters, type);
            if (myEquip != null)
            {
                newExtra.add(myEquip.getProperty());
            }
        }
        SetExtraProperty(newExtra);
    }

    public int GetInt(PlayerKeyType key)
    {
        return GetInt(characters, key);
    }
    /// <summary>
    /// The key is the character name followed by the key name.
    /// </summary>
    public static int GetInt(Characters characters, PlayerKeyType key)
    {
        return TactilePlayerData.GetInt(characters.ToString() + key.ToString());
    }

    private void SetInt(PlayerKeyType key, int value)
    {
        TactilePlayerData.SetInt(characters.ToString() + key.ToString(), value);
    }

    public void AddStr()
    {
        if (spPoints > 0)
        {
            int defaultStr = GetInt(PlayerKeyType.str);
            SetInt(PlayerKeyType.str, defaultStr + 1);
            RefreshData();
            // Decremented after RefreshData because LoadDate reloads spPoints from storage;
            // decrementing it earlier would be overwritten by the saved value.
            spPoints--;
            SetInt(PlayerKeyType.spPoint, spPoints);
        }
    }
    public void AddAgi()
    {
        if (spPoints > 0)
        {
            int defaultAgi = GetInt(PlayerKeyType.agi);
            SetInt(PlayerKeyType.agi, defaultAgi + 1);
            RefreshData();
            spPoints--;
            SetInt(PlayerKeyType.spPoint, spPoints);
        }
    }
    public void AddMag()
    {
        if (spPoints > 0)
        {
            int defaultMag = GetInt(PlayerKeyType.mag);
            SetInt(PlayerKeyType.mag, defaultMag + 1);
            RefreshData();
            spPoints--;
            SetInt(PlayerKeyType.spPoint, spPoints);
        }
    }
    public void AddSta()
    {
        if (spPoints > 0)
        {
            int defaultSta = GetInt(PlayerKeyType.sta);
            SetInt(PlayerKeyType.sta, defaultSta + 1);
            RefreshData();
            spPoints--;
            SetInt(PlayerKeyType.spPoint, spPoints);
        }
    }

    /// <summary>
    /// Refunds every spent point: saved stat points go to zero and spPoints becomes lv - 1, one per
    /// level gained. spPoints is saved before RefreshData so that LoadDate reloads the refunded
    /// value.
    /// </summary>
    public void ResetSp(int defaultStr, int defaultAgi, int defaultMag, int defaultSta)
    {
        SetInt(PlayerKeyType.str, 0);
        SetInt(PlayerKeyType.agi, 0);
        SetInt(PlayerKeyType.mag, 0);
        SetInt(PlayerKeyType.sta, 0);
        spPoints = lv - 1;
        strength = 0;
        agility = 0;
        magic = 0;
        stamina = 0;
        SetInt(PlayerKeyType.spPoint, spPoints);
        RefreshData();
    }

    public HitProptery Hit
    {
        get
        {
            HitProptery _hit = new HitProptery(HitType.attack);
            // critRate is a percent chance. A normal hit rolls from danmage.x to danmage.y, and a
            // crit rolls from y to x + y. With (7, 15) that is 7 up to 15 normally and 15 up to 22
            // on a crit, truncated to int.
            _hit.isCrit = UnityEngine.Random.Range(0f, 100f) < critRate;
            if (_hit.isCrit)
            {
                _hit.danmage = (int)UnityEngine.Random.Range(danmage.y, danmage.x + danmage.y);
            }
            else
            {
                _hit.danmage = (int)UnityEngine.Random.Range(danmage.x, danmage.y);
            }
            return _hit;
        }
    }

    public HitProptery MagicHit()
    {
        HitProptery _hit = new HitProptery(HitType.attack);
        _hit.isCrit = UnityEngine.Random.Range(0f, 100f) < critRate;
        if (_hit.isCrit)
        {
            _hit.danmage = (int)UnityEngine.Random.Range(magicDanmage.y, magicDanmage.x + magicDanmage.y);
        }
        else
        {
            _hit.danmage = (int)UnityEngine.Random.Range(magicDanmage.x, magicDanmage.y);
        }
        return _hit;
    }
    /// <summary>
    /// Same roll as MagicHit, but of type heal, so SetHp adds it to hp.
    /// </summary>
    public HitProptery HealthHit()
    {
        HitProptery _hit = new HitProptery(HitType.heal);
        _hit.isCrit = UnityEngine.Random.Range(0f, 100f) < critRate;
        if (_hit.isCrit)
        {
            _hit.danmage = (int)UnityEngine.Random.Range(magicDanmage.y, magicDanmage.x + magicDanmage.y);
        }
        else
        {
            _hit.danmage = (int)UnityEngine.Random.Range(magicDanmage.x, magicDanmage.y);
        }
        return _hit;
    }

    public HitProptery SkillHit(SkillType type)
    {
        // The multiplier is stored before dispatch because every builder below scales by
        // skillMult. Warrior Skill02 and unmatched characters return a plain attack hit without
        // rolled damage.
        skillMult = new SkillData(characters, type).skill;
        HitProptery _hit = new HitProptery(HitType.attack);
        switch (characters)
        {
            case Characters.Warrior:
                switch (type)
                {
                    case SkillType.Skill01:
                        _hit = WarriorSkill01Hit();
                        break;
                    case SkillType.Skill02:
                        break;
                    case SkillType.Skill03:
                        _hit = WarriorSkill03Hit();
                        break;
                }
                break;
            case Characters.Archer:
                switch (type)
                {
                    case SkillType.Skill01:
                        _hit = ArcherSkill01Hit();
                        break;
                    case SkillType.Skill02:
                        _hit = ArcherSkill02Hit();
                        break;
                    case SkillType.Skill03:
                        _hit = ArcherSkill03Hit();
                        break;
                }
                break;
            case Characters.Mage:
                switch (type)
                {
                    case SkillType.Skill01:
                        _hit = MageSkill01Hit();
                        break;
                    case SkillType.Skill02:
                        _hit = MageSkill02Hit();
                        break;
                    case SkillType.Skill03:
                        _hit = MageSkill03Hit();
                        break;
                }
                break;
            case Characters.Assassin:
                switch (type)
                {
                    case SkillType.Skill01:
                        _hit = AssassinSkill01Hit();
                        break;
                    case SkillType.Skill02:
                        _hit = AssassinSkill02Hit();
                        break;
                    case SkillType.Skill03:
                        _hit = AssassinSkill03Hit();
                        break;
                }
                break;
            default:
                break;
        }
        return _hit;
    }

    private HitProptery WarriorSkill01Hit()
    {
        HitProptery _hit = new HitProptery(HitType.attack);
        _hit = Hit;
        _hit.danmage = (int)(_hit.danmage * skillMult);
        return _hit;
    }

    private HitProptery WarriorSkill03Hit()
    {
        HitProptery _hit = new HitProptery(HitType.attack);
        _hit = Hit;
        _hit.danmage = (int)(_hit.danmage * skillMult);
        return _hit;
    }

    private HitProptery ArcherSkill01Hit()
    {
        HitProptery _hit = new HitProptery(HitType.attack);
        // Crit chance is raised by a third of agility for this roll only and is restored
        // afterwards. With agility 60 and critRate 11, the roll uses 30.8 percent. The raise is
        // not limited by the 75 cap.
        float upCrit = agility * 0.33f;
        critRate += upCrit;
        _hit = Hit;
        _hit.danmage = (int)(_hit.danmage * skillMult);
        critRate -= upCrit;
        return _hit;
    }

    private HitProptery ArcherSkill02Hit()
    {
        HitProptery _hit = new HitProptery(HitType.attack);
        float upCrit = agility * 0.33f;
        critRate += upCrit;
        _hit = Hit;
        _hit.danmage = (int)(_hit.danmage * skillMult);
        critRate -= upCrit;
        return _hit;
    }

    private HitProptery ArcherSkill03Hit()
    {
        HitProptery _hit = new HitProptery(HitType.attack);
        // Raises crit by half of agility instead of a third.
        float upCrit = agility * 0.5f;
        critRate += upCrit;
        _hit = Hit;
        _hit.danmage = (int)(_hit.danmage * skillMult);
        critRate -= upCrit;
        return _hit;
    }

    private HitProptery MageSkill01Hit()
    {
        HitProptery _hit = new HitProptery(HitType.attack);
        _hit = MagicHit();
        _hit.danmage = (int)(_hit.danmage * skillMult);
        return _hit;
    }

    private HitProptery MageSkill02Hit()
    {
        HitProptery _hit = new HitProptery(HitType.attack);
        _hit = MagicHit();
        _hit.danmage = (int)(_hit.danmage * skillMult);
        // Only Mage Skill02 marks its hit as freezing.
        _hit.isFrozen = true;
        return _hit;
    }

    private HitProptery MageSkill03Hit()
    {
        HitProptery _hit = new HitProptery(HitType.attack);
        _hit = MagicHit();
        _hit.danmage = (int)(_hit.danmage * skillMult);
        return _hit;
    }

    private HitProptery AssassinSkill01Hit()
    {
        HitProptery _hit = new HitProptery(HitType.attack);
        _hit = Hit;
        _hit.danmage = (int)(_hit.danmage * skillMult);
        return _hit;
    }

    private HitProptery AssassinSkill02Hit()
    {
        HitProptery _hit = new HitProptery(HitType.attack);
        _hit = Hit;
        _hit.danmage = (int)(_hit.danmage * skillMult);
        return _hit;
    }

    private HitProptery AssassinSkill03Hit()
    {
        HitProptery _hit = new HitProptery(HitType.attack);
        _hit = Hit;
        _hit.danmage = (int)(_hit.danmage * skillMult);
        return _hit;
    }

}

/// <summary>
/// Equipment bonuses layered on top of a character's stats. add sums another bonus into this one
/// field by field, and Init copies one item's data.
/// </summary>
[Serializable]
public class ExtraProperty
{
    public Vector2 danmage;
    public Vector2 magicDanmage;
    public int hp;
    public float cirtRate;
    public float expMult;
    public int str;
    public int agi;
    public int mag;
    public int sta;

    public ExtraProperty()
    {
    }

    public void add(ExtraProperty property)
    {
        danmage.x += property.danmage.x;
        danmage.y += property.danmage.y;
        magicDanmage.x += property.magicDanmage.x;
        magicDanmage.y += property.magicDanmage.y;
        hp += property.hp;
        cirtRate += property.cirtRate;
        expMult += property.expMult;
        str += property.str;
        agi += property.agi;
        mag += property.mag;
        sta += property.sta;
    }

    public void Init(EquipData equipData)
    {
        // The down and up bounds map to x and y, matching the (min, max) layout of PlayerProptery
        // damage.
        danmage.x = equipData.danmageDown;
        danmage.y = equipData.danmageUp;
        magicDanmage.x = equipData.magicDanmageDown;
        magicDanmage.y = equipData.magicDanmageUp;
        hp = equipData.hp;
        cirtRate = equipData.cirtRate;
        expMult = equipData.expMult;
        str = equipData.str;
        agi = equipData.agi;
        mag = equipData.mag;
        sta = equipData.sta;
    }
}
