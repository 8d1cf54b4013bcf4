/*
 * Runs one party character in battle and on the home screen. Awake builds its stats and caches
 * child objects, and Start hooks the Spine animation callbacks. A press, drag and release on the
 * character becomes an attack, buff or skill choice. Incoming hits enter through SetHp, which
 * routes to Dodge or Hurt; Hurt applies the shield, updates the bars and calls Dead at zero HP.
 * The shared PlayerManager lists playerActivates and autoActivates record who may still act:
 * Attack, AddBuff, Skill and ActionFinished remove this character, and ActionFinished starts the
 * enemy turn once playerActivates is empty with enemies left.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class Players : MonoBehaviour
{
    //角色数据
    public Characters character;
    /// <summary>
    /// Base attributes handed with character to the PlayerProptery built in Init, so changing them
    /// after Awake does not change the stats already built.
    /// </summary>
    public int baseStr;
    public int baseAgi;
    public int baseMag;
    public int baseSta;
    [HideInInspector]public HpSlider hpSlider;
    [HideInInspector]public SpSlider spSlider;
    [HideInInspector]public ExpSlider expSlider;
    [HideInInspector]
    public Transform switchGroup;
    [HideInInspector]
    public SkeletonAnimation ani;
    [HideInInspector]
    public Vector3 startPos;
    [HideInInspector]
    public PlayerManager playerManager;
    public PlayerProptery player;
    /// <summary>
    /// Copied from player.hp once in Init; Hurt, SaveMe and setInfinityHpAndSp read player.hpMax
    /// instead.
    /// </summary>
    [HideInInspector]
    public float hpMax;
    // 特效操作
    [HideInInspector]
    public EffectManager effects;
    //行动操作
    public List<GameObject> attackTargets;
    public List<GameObject> buffTargets;
    //主动技能操作
    [HideInInspector]
    public Transform activateGlow;
    public SkillType skillType;
    //buff
    public float shield = 0f;
    [HideInInspector]
    public ParticleSystem addBuffEffect;
    [HideInInspector]
    public ParticleSystem targetGreen;
    [HideInInspector]
    public bool isActioning, isStart, isFrozen;
    [HideInInspector]
    public GameObject shadow;
    // 掉线角色图片遮罩
    public GameObject locked;

    /// <summary>
    /// Values written into the stats by setInfinityHpAndSp; the HP value is capped at player.hpMax
    /// there.
    /// </summary>
    public int infinityHp;
    public int infinitySp;


    /// <summary>
    /// Weapon effect instance created by ShowWeaponEffect; while it is non-null no second effect is
    /// created, and DestoryWeaponEffect destroys it.
    /// </summary>
    private GameObject se;
    [HideInInspector]
    public bool isDown;

    void Awake()
    {
        // Init has to run first, because playerUnlockCheck reads player, which Init creates.
        Init();
	    playerUnlockCheck();
    }

    void Start()
    {
        OnStart();
    }

    // 初始化数据
    public virtual void Init()
    {
        // The final true argument is passed through unchanged to PlayerProptery.
        player = new PlayerProptery(character, baseStr,baseAgi,baseMag,baseSta, true);
        switchGroup = transform.Find("SwitchGroup");
        hpSlider = GetComponentInChildren<HpSlider>();
        spSlider = GetComponentInChildren<SpSlider>();
        expSlider = GetComponentInChildren<ExpSlider>();
        // The experience bar stays hidden until the moveToPos victory event shows it again.
        expSlider.gameObject.SetActive(false);
        ani = GetComponentInChildren<SkeletonAnimation>();
        // The manager lookups happen only in the Level scene; in other scenes playerManager and
        // effects stay unset, so battle methods that use them depend on that scene.
        if (Application.loadedLevelName == "Level")
        {
            playerManager = GameObject.Find("PlayerManager").GetComponent<PlayerManager>();
            effects = GameObject.Find("EffectManager").GetComponent<EffectManager>();            
        }
        hpMax = player.hp;
        activateGlow = GetComponentInChildren<ActivateAni>().transform;
        activateGlow.gameObject.SetActive(false);
        // These paths assume fixed child names; if a child is missing, Find returns null and the
        // GetComponent call after it throws.
        addBuffEffect = transform.Find("Effects").Find("AddBuffEffect").GetComponent<ParticleSystem>();
        targetGreen = transform.Find("SwitchGroup").Find("TargetGreen").GetComponent<ParticleSystem>();
        shadow = switchGroup.Find("Shadow").gameObject;
    }

    // 每次排序后出发
    public virtual void OnStart()
    {
        startPos = transform.position;
        spSlider.SetValue(player.sp / 100f);
        // HandleEvent and HandleEnd are empty virtual hooks here, so animation-driven behaviour
        // comes only from subclasses that override them.
        ani.state.Event += HandleEvent;
        ani.state.End += HandleEnd;
        //初始化
        if (Application.loadedLevelName == "Home")
        {
            // On the Home screen the character is shown without the action glow or the HP and SP
            // bars.
            SetActivate(false);
            hpSlider.gameObject.SetActive(false);
            spSlider.gameObject.SetActive(false);
        }
    }
    // 动画结束回调
    public virtual void HandleEnd(Spine.AnimationState state, int trackIndex)
    {
       
    }
    // 动画事件
    public virtual void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {

    }

    // 行动条行动
    public void Action()
    {
        // Only auto-fight acts here: it aims at one random enemy and uses a normal attack below
        // 100 SP, or the character's default skill at 100 or more. With no enemy left nothing
        // happens, and with auto-fight off the player's touch input drives the action.
        if (playerManager.isAutoFight)
        {
            attackTargets = GetEnemys(true);
            if (player.sp < 100)
            {
                if (attackTargets.Count > 0)
                {
                    Attack();
                }
            }
            else
            {
                if (attackTargets.Count > 0)
                {
                    skillType = (SkillType)(PlayerData.DefaultSkill(character));
                    Skill(skillType);
                }
            }
        }
 
    }
    //攻击
    public virtual  void Attack()
    {
        // Base action bookkeeping shared with AddBuff and Skill: hide the glow, block further
        // input until the next player turn, and leave the auto-fight queue. Subclasses add the
        // actual behaviour.
        SetActivate(false);
        isActioning = true;
        playerManager.autoActivates.Remove(this.gameObject);
    }
    //加BUFF
    public virtual void AddBuff()
    {
        SetActivate(false);
        isActioning = true;
        playerManager.autoActivates.Remove(this.gameObject);
    
    }
    //使用技能
    public virtual void Skill(SkillType skillType)
    {
        SetActivate(false);
        isActioning = true;
        playerManager.autoActivates.Remove(this.gameObject);
    }
    // 角色死了
    public virtual void Dead()
    {
        UnFrozen(); 
        // The tag is changed before the search below, so this character is not counted; a length
        // of zero then means every party member is down.
        GetComponent<Collider2D>().tag = "Dead";
        ani.state.SetAnimation(0, "Dead", false);
        GameObject[] allPlayers = GameObject.FindGameObjectsWithTag("Player");
        HeroGfitManager.setPlayerDead(character.ToString());
        // One star is lost per death and given back by SaveMe.
        Manager.star--;
        if (allPlayers.Length == 0)
        {
            HeroGfitManager.setShowHeroGiftWhenFightFailPerDay(ShowPanelRuleStatus.CanShow);
            StartCoroutine(GameOver());
        }


    }
    // 战斗结果
    IEnumerator GameOver()
    {
        // The Dead animation has a one-second head start before OnGameOver is called.
        yield return new WaitForSeconds(1f);
        Manager.Level.OnGameOver();
    }
    //角色复活
    public void SaveMe()
    {
        // Retagging as Player puts the character back into the searches made by GetPlayers, Dead
        // and the victory experience split.
        GetComponent<Collider2D>().tag = "Player";
        player.hp = player.hpMax;
        ani.state.SetAnimation(0, "Victroy", false);
        ani.state.AddAnimation(0, "Idle", true, 0f);
        hpSlider.SetValue(1f);
        Manager.star++;
    }

    //行动完成
    public void ActionFinished()
    {
        // Marks this character as having acted and clears its targets. When it was the last one in
        // playerActivates and at least one enemy is still alive, the turn passes to the enemies;
        // with no enemies left it does not.
        playerManager.playerActivates.Remove(this.gameObject);
        GetComponent<Collider2D>().enabled = true;
        attackTargets.Clear();
        buffTargets.Clear();
        //判断敌人数量
         GameObject[] enemys = GameObject.FindGameObjectsWithTag("Enemy");
        //是否所有的玩家都行动完了，如果是的话，调用回合切换接口
      if (enemys.Length > 0 && playerManager.playerActivates.Count == 0)
      {
            Manager.Level.OnEnemyTrun();
	     }
    }
    public void CheckNextAutoFight()
    {
        // 检查是否是autoFight
        if (playerManager.isAutoFight)
        {
            Manager.Level.OnAutoFight(true);
        }
    }

    //获取敌人的列表
    public List<GameObject> GetEnemys(bool isSingle)
    {
        List<GameObject> enemys = new List<GameObject>();
        GameObject[] es = GameObject.FindGameObjectsWithTag("Enemy");
        // The int overload of Random.Range excludes the upper bound, so with 3 enemies the index
        // is 0, 1 or 2. With no enemies it returns 0, but the Length check below stops it from
        // being used.
        int randomIndex=UnityEngine.Random.Range(0,es.Length);
		if (isSingle) {
            if(es.Length>0){
				enemys.Add(es[randomIndex]);
			}
                
        } else {
            foreach (GameObject e in es) {
                enemys.Add(e);
            }
        }
        return enemys;

    }
    //获取玩家
    public List<GameObject> GetPlayers()
    {
        List<GameObject> players = new List<GameObject>();
        GameObject[] ps = GameObject.FindGameObjectsWithTag("Player");
        foreach (GameObject p in ps)
        {
            players.Add(p);
        }
        return players;
    }

    //给buff目标添加buff
    public void AddBuffs(BuffType type)
    {
        // Each buff target gets the effect separately; an empty list does nothing.
        for (int i = 0; i < buffTargets.Count; i++)
        {
            effects.AddBuff(type, buffTargets[i].transform);
        }
    }

    //玩家扣血

    public virtual void SetHp(HitProptery hit)
    {
        // Heals always go to Hurt; only other hit types can be dodged, depending on HasDodgeWodk.
        if (hit.type == HitType.heal)
        {
            Hurt(hit);
        }
        else
        {
            if (player.HasDodgeWodk())
            {
                Dodge(hit);
            }
            else
            {
                Hurt(hit);
            }
        }
   
    }

    public virtual void Dodge(HitProptery hit)
    {
        Vector3 pos = targetPos();
        // Damage is zeroed so the floating text shows 0 for the dodge.
        hit.danmage = 0;
        effects.SpawnEnemyHurtText(pos, hit);
        if (hit.effectType == HitEffectType.groundHitSmall)
        {
            effects.SpawnHitEffect(hit.effectType, ButtomPos());
        }

        // A dodge at 0 HP still shows the text and effect but plays no animation or sound.
        if (player.hp > 0f)
        {
            ani.state.SetAnimation(0, "Dodge", false);
            ani.state.AddAnimation(0, "Idle", true, 0f);
            AudioManager.OnAudioPlay("Slash", 0.5f, 0.5f, false); 
        }
    }
    public void setInfinityHpAndSp()
    {
        // Example: with infinityHp 500 and hpMax 300, HP becomes 300; with infinityHp 120 it
        // becomes 120.
        player.hp = (infinityHp >= player.hpMax ? (int)player.hpMax : infinityHp);
        hpSlider.SetValue(player.hp / player.hpMax);
        player.sp = infinitySp;
        spSlider.SetValue(player.sp / 100);
     }
    //受伤
    public virtual void Hurt(HitProptery hit)
    {
        if (hit.type != HitType.heal)
        {
            hit.danmage -= (int)(hit.danmage * shield);
        }
        // The HP change itself is done by PlayerProptery.SetHp; the bar then shows the ratio, so
        // 150 of 300 HP sets it to 0.5.
        player.SetHp(hit);
        hpSlider.SetValue(player.hp / player.hpMax);
        Vector3 pos = targetPos();
        effects.SpawnEnemyHurtText(pos, hit);
        // Small ground hits spawn at the feet; every other effect type spawns at the collider
        // centre.
        if (hit.effectType == HitEffectType.groundHitSmall)
        {
            effects.SpawnHitEffect(hit.effectType, ButtomPos());
        }
        else
        {
            effects.SpawnHitEffect(hit.effectType, targetPos());
        }

        // Heals skip the death check, the hurt animation and the SP gain.
        if (hit.type != HitType.heal)
        {
            if (player.hp <= 0f)
            {
                Dead();
            }
            else
            {
                ani.state.SetAnimation(0, "Hurt", false);
                ani.state.AddAnimation(0, "Idle", true, 0f);
                // The Hurt particle child is optional; characters without it just skip the burst.
                Transform hurt = transform.Find("Hurt");
                if (hurt)
                {
                    hurt.GetComponent<ParticleSystem>().Play();
                }

            }
            // The damage passed here is the amount after the shield, not the raw hit.
            SetSp(true,hit.danmage);
        }


    }

    public  void AttackTargetEnemy()
    {
        //攻击所有的目标
        for (int i = 0; i < attackTargets.Count; i++)
        {
            // player.Hit is read again for each target, so every enemy in attackTargets gets its
            // own HitProptery value.
            HitProptery hit = player.Hit;
            attackTargets[i].GetComponent<Enemys>().Hurt(hit);
        }
    }
    public void SetActivate(bool isActivate)
    {
        activateGlow.gameObject.SetActive(isActivate);
    }
    /// <summary>
    /// The SP bar treats 100 as full, the same threshold Action and SkillManager use for skills.
    /// </summary>
    public void SetSp(bool isHurt = false,int _danmage = 0)
    {
        player.SetSp(isHurt,_danmage);
        spSlider.SetValue(player.sp / 100f);
    }

    public void ClearSp()
    {
        player.sp = 0f;
        spSlider.SetValue(player.sp / 100f);
    }

    public void Frozen()
    {
        // The lookup runs before the new effect is spawned, so only a FrozenEffect child that
        // already existed is destroyed at the end of the method.
        Transform se = transform.Find("FrozenEffect");
        if (player.hp > 0f)
        {
            AudioManager.OnAudioPlay("IceFrozen", 1f, 1f, false);
            effects.SpawnEffect(EffectsType.FrozenEffect, ButtomPos(), true, gameObject);
            // Time scale 0 holds the Spine animation on its current frame until UnFrozen sets it
            // back to 1.
            ani.timeScale = 0f;
            isFrozen = true;
            // Red and green drop to 0.8 while blue stays at 1, giving the skeleton a blue tint.
            ani.skeleton.R = 0.8f;
            ani.skeleton.G = 0.8f;
        }
        if (se)
        {
            Destroy(se.gameObject);
        }
    }

    public void UnFrozen()
    {
        // Unfreezing only happens when a FrozenEffect child exists, so calling this on an unfrozen
        // character, as Dead and the victory handler do, has no effect.
        Transform se = transform.Find("FrozenEffect");
        if (se)
        {
            AudioManager.OnAudioPlay("IceBreak", 1f, 1f, false);
            Destroy(se.gameObject);
            ani.timeScale = 1f;
            effects.SpawnHitEffect(HitEffectType.ice, targetPos());
            ani.skeleton.R = 1f;
            ani.skeleton.G = 1f;
        }
    }

    public void SwitchTargetGreen(bool isShow)
    {
        if (isShow)
        {
            // Only one TargetTip child is kept; repeated calls while one exists spawn nothing.
            Transform t = transform.Find("TargetTip");
            if (t == null)
            {
                // The tip is sized to three times the collider width and placed at the collider
                // centre.
                effects.SpawnTargetTip(Color.green, GetComponent<Collider2D>().bounds.size.x * 3, transform, CenterPos());
            }
        }
        else
        {
            Transform t = transform.Find("TargetTip");
            if (t)
            {
                Destroy(t.gameObject);
            }
        }
    }

    public Vector3 targetPos()
    {
        // Same value as CenterPos: collider centre in x and y, with the z of SwitchGroup so
        // effects sit at the character's draw depth.
        return new Vector3(GetComponent<Collider2D>().bounds.center.x, GetComponent<Collider2D>().bounds.center.y, switchGroup.position.z);
    }

    public Vector3 ButtomPos() {
        
        // Uses the transform pivot, which the ground effects and level-up glow treat as the feet.
        return new Vector3(transform.position.x,transform.position.y, switchGroup.position.z);
    }

    public Vector3 HeadPos()
    {
        // Feet position raised by the full collider height.
        return ButtomPos() + new Vector3(0f, GetComponent<Collider2D>().bounds.size.y, 0f);
    }
    public Vector3 CenterPos()
    {
        return new Vector3(GetComponent<Collider2D>().bounds.center.x, GetComponent<Collider2D>().bounds.center.y, switchGroup.position.z);
    }
    public void ResetPosition()
    {
        transform.position = startPos;
    }

    //销毁武器特效
    public void DestoryWeaponEffect()
    {
        if (se != null)
            Destroy(se);
    }

    public void ShowWeaponEffect()
    {
        // A new effect is only made when none exists, and only for the four listed classes; other
        // characters get none.
        if (se == null)
        {
            if (character == Characters.Warrior)
            {
                se = ObjectBuffer.InstantiateObject("WarriorEffect", true);
                se.transform.parent = transform.Find("WeaponPos");
                ParticleScaler ps = se.GetComponent<ParticleScaler>();
                se.transform.localPosition = ps.position;
                se.transform.localScale = scale7;
                se.transform.localRotation = Quaternion.Euler(ps.rotation);
            }
            if (character == Characters.Mage)
            {
                se = ObjectBuffer.InstantiateObject("MageEffect", true);
                se.transform.parent = transform.Find("WeaponPos");
                ParticleScaler ps = se.GetComponent<ParticleScaler>();
                se.transform.localPosition = ps.position;
                se.transform.localScale = scale7;
                se.transform.localRotation = Quaternion.Euler(ps.rotation);
            }
            if (character == Characters.Archer)
            {
                se = ObjectBuffer.InstantiateObject("ArcherEffect", true);
                se.transform.parent = transform.Find("WeaponPos");
                ParticleScaler ps = se.GetComponent<ParticleScaler>();
                se.transform.localPosition = ps.position;
                se.transform.localScale = scale7;
                se.transform.localRotation = Quaternion.Euler(ps.rotation);
            }
            if (character == Characters.Assassin)
            {
                se = ObjectBuffer.InstantiateObject("AssassinEffect", true);
                se.transform.parent = transform.Find("WeaponPos");
                ParticleScaler ps = se.GetComponent<ParticleScaler>();
                se.transform.localPosition = ps.position;
                // The Assassin effect uses scale 6; the other three use scale 7. Position and
                // rotation come from the prefab's ParticleScaler.
                se.transform.localScale = scale6;
                se.transform.localRotation = Quaternion.Euler(ps.rotation);
            }
        }
    }

    void OnEnable()
    {
        // Each subscription here has a matching removal in OnDisable, so a disabled character
        // receives no level or menu events.
        Manager.Level._showNextFloorButton += new Manager.Level.ShowNextFloorButtonHandler(Handle_showNextFloorButton);
        Manager.Level._playerTrun += new Manager.Level.PlayerTrunHandler(Handle_playerTrun);
        Manager.Level._victroy += new Manager.Level.VictroyHandler(Handle_victroy);
        MenuManager._settings += new MenuManager.SettingHandler(Handle_settings);
        MenuManager._playerSelector += new MenuManager.PlayerSelector(Handle_playerSet);
    }

	void Handle_playerSet(bool isOpen){
		// The unlock state is only rechecked for characters placed under a PlayerCreatorManager.
		PlayerCreatorManager p = GetComponentInParent<PlayerCreatorManager> ();
		if (p) {
			playerUnlockCheck ();
		}
    }
    public void removeLocked()
    {
        GetComponent<Collider2D>().enabled = true;
        locked.SetActive(false);
        // Resets the full tint to white, which also clears any frozen colouring.
        this.ani.skeleton.R = 1f;
        this.ani.skeleton.G = 1f;
        this.ani.skeleton.B = 1f;
    }

	void playerUnlockCheck(){
        if (Application.loadedLevelName == "Home") {
            // Only the Home screen shows locks: a locked character gets the lock overlay and loses
            // its collider, so it can't be clicked.
            if (!player.IsUnlock())
            {
                GetComponent<Collider2D>().enabled = false;
                locked.SetActive(true);
            }
            else
            {
                locked.SetActive(false);
                GetComponent<Collider2D>().enabled = true;
            }
        }
	}

    void Handle_settings(bool isOpen)
    {
        // While settings are open the collider is off, so taps don't reach the character.
        GetComponent<Collider2D>().enabled = !isOpen;
    }

    void Handle_victroy(victroyType type)
    {
		GetComponent<Collider2D>().enabled = false;
		UnFrozen ();
        // Every branch below also requires HP above 0, so dead characters only lose their collider
        // and frozen state.
        if (type == victroyType.autoPickItem && player.hp > 0)
        {
            // Running tweens are killed first so they can't move the character or fade the
            // skeleton after the reset.
            Holoville.HOTween.HOTween.Kill(transform);
            Holoville.HOTween.HOTween.Kill(ani.skeleton);
            transform.position = startPos;
            ani.skeleton.A = 1;
            ani.skeleton.FlipX = false;
            ani.state.SetAnimation(0, "Victroy", false);
            SetActivate(false);
            hpSlider.gameObject.SetActive(false);
            spSlider.gameObject.SetActive(false);
        }
	

        if (type == victroyType.moveToPos && player.hp > 0)
        {
            Holoville.HOTween.HOTween.Kill(transform);
            ani.state.SetAnimation(0, "Idle", true);
            if (expSlider)
                expSlider.gameObject.SetActive(true);
        }
       
           
        if (type == victroyType.exp && player.hp > 0 && gameObject.CompareTag("Player"))       
        {
            int allPlayers = GameObject.FindGameObjectsWithTag("Player").Length;
            // Experience is split across the living party and scaled by expMult percent; for
            // example 300 exp, 3 players and expMult 20 give 100 × 1.2 = 120.
            int exp = (int)(Manager.exp / allPlayers*(1+player.extraProperty.expMult*0.01f));
            effects.SpawnExpText(exp, expSlider.transform.position, 1f);
            //当前等级小于最大等级时
			if (player.lv <= PlayerData.LevelMax()) {
                StartCoroutine(player.ExpResult(exp, 1f, delegate {
					effects.SpawnEffect (EffectsType.LevelUpGlow, ButtomPos (), false, null);
					ani.state.SetAnimation (0, "Victroy", false);
					ani.state.AddAnimation (0, "Idle", true, 0f);
				    Manager.hasPlayerLevelUp = true;
				}));
			}
        }
            
     
    }
  
    public void addExp(int exp) {
        // Uses the same level check as the victory experience branch.
        if (player.lv <= PlayerData.LevelMax())
        {
            player.addExp(exp);
        }
    }
    public void Test()
    {
    }
    public virtual void  Handle_playerTrun()
    {
        // A new player turn makes this character accept touch input again.
        isActioning = false;
    }


    void Handle_showNextFloorButton()
    {
        SetActivate(false);
        // A character still waiting to act is dropped from both lists when the next-floor button
        // appears, so it can't act afterwards.
        playerManager.playerActivates.Remove(this.gameObject);
        playerManager.autoActivates.Remove(this.gameObject);
    }

    void OnDisable()
    {
        // Removing a new delegate works because C# delegates compare equal when they have the same
        // method and target.
        Manager.Level._showNextFloorButton -= new Manager.Level.ShowNextFloorButtonHandler(Handle_showNextFloorButton);
        Manager.Level._playerTrun -= new Manager.Level.PlayerTrunHandler(Handle_playerTrun);
        Manager.Level._victroy -= new Manager.Level.VictroyHandler(Handle_victroy);
        MenuManager._settings -= new MenuManager.SettingHandler(Handle_settings);
        MenuManager._playerSelector -= new MenuManager.PlayerSelector(Handle_playerSet);
    }

    void OnMouseDown()
    {
        if (Application.loadedLevelName == "Level")
        {
            // Tutorial gate: on target level 2, while the Use_Potions mission progress is still 0
            // and the tutorial isn't cancelled, touches on characters are ignored. The drag,
            // release and exit handlers use the same check.
            if (Manager.TargetLevel == 2 && PlayerData.getMissionProgressByType(TaskType.Use_Potions) == 0 && !SlashTools.cancelTutorial)
            {
                return;
            }
            skillType = SkillType.none;
           // A press only starts targeting when this character is still to act, auto-fight is off,
           // it is not mid-action and it is alive.
           if (playerManager.playerActivates.Contains(this.gameObject)
               && !playerManager.isAutoFight
               && !isActioning && player.hp>0)
           {
               TargetIcon.ResetTargetIconTransform(gameObject);
               Manager.Skills.OnTouchPlayer(character, player);
               isDown = true;
           }
            // The info panel opens on any press in the Level scene, even when the character can't
            // act.
            SwitchPlayerInfo(true);
        }
     }

    void OnMouseDrag()
    {
        if (Application.loadedLevelName == "Level")
        {
            if (Manager.TargetLevel == 1 && !SlashTools.cancelTutorial)
            {
                // On target level 1 the drag is also blocked while the second child of
                // CharacterInfosTip is active.
                GameObject heroTipGo = GameObject.Find("CharacterInfosTip");
                if (heroTipGo != null && heroTipGo.transform.GetChild(1).gameObject.activeSelf)
                {
                    return;
                }
            }
            if (Manager.TargetLevel == 2 && PlayerData.getMissionProgressByType(TaskType.Use_Potions) == 0 && !SlashTools.cancelTutorial)
            {
                return;
            }
            if (playerManager.playerActivates.Contains(this.gameObject)
                && !playerManager.isAutoFight
                && !isActioning
                && isDown && player.hp > 0)
            {
                TargetIcon.LookAt(gameObject);
                Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // A raycast with zero direction only returns the collider lying under the pointer.
                RaycastHit2D hit = Physics2D.Raycast(pos, Vector2.zero);
                if (hit.collider != null)
                {
                    Enemys enemy=null;
                    if (hit.collider.CompareTag("EnemyPos"))
                    {
                        // Hitting an enemy's EnemyPos marker selects the enemy that its
                        // AttackTrigger points to.
                        enemy = hit.collider.gameObject.GetComponent<AttackTrigger>().enemy;

                    }
                    if (hit.collider.CompareTag("Enemy"))
                    {
                        enemy = hit.collider.gameObject.GetComponent<Enemys>();
                    }

                        if (enemy!=null)
                        {
                            if (!attackTargets.Contains(enemy.gameObject))
                            {
                                // Attack targets hold one enemy: the first pick is added, and
                                // later picks overwrite index 0.
                                if (attackTargets.Count <= 0)
                                {
                                    attackTargets.Add(enemy.gameObject);
                                }
                                else
                                {
                                    attackTargets[0] = enemy.gameObject;
                                }

                                //记录搜索的敌人
                                if (enemy)
                                {
                                    BattleContext.Instance().selectAttackEnemy(enemy);
                                   
									Manager.Level.OnShowEnemySmallInfo(enemy.localization, enemy, 
                                    new Vector3(enemy.transform.position.x,enemy.Collider2DBounds.max.y,enemy.transform.position.z), false);
                                    AudioManager.OnAudioPlay("TargetSelect", 0.5f, 1.5f, false);
                                }
                            }

                            TargetIcon.SwitchSpriteColor(Color.red);
                        }

                    // Other living party members become buff targets, but only for classes other
                    // than Archer and Assassin, and never the character itself.
                    if (hit.collider.CompareTag("Player") && hit.collider.gameObject != gameObject
                        && character != Characters.Archer && character != Characters.Assassin)
                    {
                        if (!buffTargets.Contains(hit.collider.gameObject))
                        {
                            // Unlike attack targets, buff targets build up over the drag until it
                            // leaves every collider.
                            buffTargets.Add(hit.collider.gameObject);                   
                        }
                        TargetIcon.SwitchSpriteColor(Color.green);
                        hit.collider.gameObject.GetComponent<Players>().SwitchTargetGreen(true);
                    }

                    if (hit.collider.gameObject.CompareTag("Skill"))
                {
                         // The characters after the first five of the skill object's name must
                         // parse as an integer, which is cast to SkillType; otherwise int.Parse
                         // throws.
                         skillType = (SkillType)(int.Parse(hit.collider.gameObject.name.Substring(5)));
                }

                }
             
                else
                {
                    // Dragging onto empty space clears the selected enemy, every target and any
                    // chosen skill.
                    BattleContext.Instance().selectAttackEnemy(null);
                    attackTargets.Clear();
                    buffTargets.Clear();
                    skillType = SkillType.none;
                }
            }
        }
    }

    void OnMouseUp()
    {
        if (Application.loadedLevelName == "Level")
        {
            if (Manager.TargetLevel == 2 && PlayerData.getMissionProgressByType(TaskType.Use_Potions) == 0 && !SlashTools.cancelTutorial)
            {
                return;
            }
            if (playerManager.playerActivates.Contains(this.gameObject)
                && !playerManager.isAutoFight
                && !isActioning)
            {

                // On release, a chosen skill wins over an attack, and an attack over a buff. With
                // nothing chosen, only the target icon is reset.
                if (skillType != SkillType.none)
                {
                    Skill(skillType);
                    TargetIcon.SetTargetIconDisable();
                    Manager.Skills.OnUseSkill();
                    
                }else
                if (attackTargets.Count > 0)
                {
                    Attack();
                    TargetIcon.SetTargetIconDisable();
                    //攻击动作结束后就变掉红色
                    attackTargets[0].gameObject.GetComponent<Enemys>().TargetRedSwitch(false,false);
                    HelpManager.OnDisableTip(MouseType.mouseUp);
                }
                else
                if (buffTargets.Count > 0)
                {
                    AddBuff();
                    TargetIcon.SetTargetIconDisable();
                    // Only the first buff target's green tip is switched off here; the others are
                    // cleared in OnMouseExit.
                    buffTargets[0].gameObject.GetComponent<Players>().SwitchTargetGreen(false);
                    Manager.Level.OnExtraSkillFinished();

                }
                else
                {
                    TargetIcon.ResetTargetIconDimensions();
                }
            }
            // Sending Characters.none closes the skill panel and the skill info on release.
            Manager.Skills.OnTouchPlayer(Characters.none);
            SwitchPlayerInfo(false);
            isDown = false;
        }
        // The enemy info is hidden on every release, whichever scene is loaded.
        Manager.Level.OnShowEnemySmallInfo(null,null, Vector3.zero, true);
    }

    void OnMouseExit()
    {
        if (Application.loadedLevelName == "Level")
        {
            if (Manager.TargetLevel == 2 && PlayerData.getMissionProgressByType(TaskType.Use_Potions) == 0 && !SlashTools.cancelTutorial)
            {
                return;
            }
            TargetIcon.SwitchSpriteColor(Color.yellow);
            SwitchPlayerInfo(false);
            SwitchTargetGreen(false);
        }
    }


    void SwitchPlayerInfo(bool isShow)
    {
        if (isShow)
        {
            ShowPlayerInfo();
        }
        else
        {

            // Hiding passes Vector3.zero where ShowPlayerInfo passes targetPos.
            Manager.Level.OnShowPlayerInfo(GetComponent<CharacterLocalization>(), character, player, Vector3.zero);
        }
    }


    void ShowPlayerInfo()
    {
        Manager.Level.OnShowPlayerInfo(GetComponent<CharacterLocalization>(), character, player, targetPos());
    }
   
    static readonly Vector3 scale7 = new Vector3(7f, 7f, 7f);
    static readonly Vector3 scale6 = new Vector3(6f, 6f, 6f);
    
}
