/*
 * Base behaviour for one enemy in a battle. Init loads its stats from monster data matched by the
 * object's name, raises them on harder difficulty and caches scene references, while Attack,
 * Skill, the Spine animation handlers and MoveToPlayerCallBack are virtual hooks for subclasses. A
 * hit goes through Hurt to either Dodge or HurtHp; HurtHp applies defense, lowers hp, fills sp and
 * the sliders, may freeze the enemy, and calls Dead once when hp runs out. Dead takes the enemy
 * out of EnemyManager's lists and drops coins and exp. On its turn EnemyManager calls Action, and
 * AttackFinished hands control to the next enemy, a pet or the player, while the per-turn handler
 * thaws the enemy and counts down berserker mode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine;
using AnimationState = Spine.AnimationState;
using Holoville.HOTween;
using System;
public class Enemys : MonoBehaviour
{
    [HideInInspector]
    public EffectManager effects;
    [HideInInspector]
    public int hpMax;
    [HideInInspector]
    public Vector3 startPos;
    [HideInInspector]
    public EnemyManager enemyManager;
    [HideInInspector]
    public HpSlider slider;
    [HideInInspector]
    public SpSlider spSlider;
    [HideInInspector]
    public Transform switchGroup;
    [HideInInspector]
    public SkeletonAnimation ani;
    /// <summary>
    /// Filled by Action, EnemyAttackAll and MoveToCameraLeft. MoveToPlayer, GetPlayerCenterPos and
    /// GetPlayerBottomPos read element 0, so they need this list to be non-empty.
    /// </summary>
    public List<GameObject> attackTargets;

    /// <summary>
    /// Fraction of incoming damage removed in HurtHp; for example, 0.25 turns a 100 damage hit into
    /// 75. Any value above 0 also suppresses the Hurt animation.
    /// </summary>
    [HideInInspector]
    public float defenseMult;

    public bool isFrozen;
    public bool isDead;
    public bool isBoss;
    public int exp;
    public int hp;
    [HideInInspector]
    public CharacterLocalization localization;
    /// <summary>
    /// x is the low damage bound and y the high one, as used by GetDanmage.
    /// </summary>
    public Vector2 danmage;
    public float critRate;
    public float dodgeRate;
    public float sp;
    /// <summary>
    /// Bounds is a struct copied once in Init, so it keeps the collider's area at spawn time even
    /// after the enemy moves.
    /// </summary>
    [HideInInspector]
    public Bounds Collider2DBounds;
    [HideInInspector]
    public AttackTrigger attackTrigger;
    public string enemysName;
    public int coinsDropTimes;
    /// <summary>
    /// Set to 4 by BerserkerStart and lowered by one on each enemy turn; while it is above 0, every
    /// hit from GetDanmage is a crit.
    /// </summary>
    [HideInInspector]
    public int berserkerTimes;
    void Awake()
    {
        Init();
    }
    void Start()
    {
        OnStart();
    }
    public virtual void Init()
    {
        Collider2D coll2d = GetComponent<Collider2D>();
        Collider2DBounds = coll2d.bounds;
        coll2d.isTrigger = false;
        // If no monster data matches the object's name, the values set on the component are kept.
        MonsterData monsterData = DataRead.getInstance().getMonsterDataManager().getMonsterDataByModel(gameObject.name);
        if (monsterData != null)
        {
            hp = monsterData.hp;
            danmage.x = monsterData.danmageDown;
            danmage.y = monsterData.danmageUp;
            critRate = monsterData.critRate;
            dodgeRate = monsterData.dodgeRate;
            sp = monsterData.sp;
            coinsDropTimes = monsterData.coinsDropTimes;
            exp = monsterData.exp;
            enemysName = monsterData.name;
            isBoss = monsterData.isBoss == 1;
        }
        // Harder difficulty doubles the stats and adds a flat bonus. For example, hp 100 becomes
        // 800 and damage 10..20 becomes 80..100. Only the monster with id 2001 is left as it is.
        if (Manager.difficultyLevel > 0 && (monsterData == null || monsterData.id != 2001))
        {
            hp = (int)(hp * 2.0f + 600);
            danmage = new Vector2(danmage.x * 2.0f + 60, danmage.y * 2.0f + 60);
            exp = (int)(exp * 2.0f);
            coinsDropTimes = (int)(coinsDropTimes * 2.0f);
        }
        ani = GetComponentInChildren<SkeletonAnimation>();
        switchGroup = transform.FindChild("SwitchGroup");
        effects = GameObject.Find("EffectManager").GetComponent<EffectManager>();
        slider = GetComponentInChildren<HpSlider>();
        spSlider = GetComponentInChildren<SpSlider>();
        startPos = transform.position;

        enemyManager = GameObject.Find("EnemyManager").GetComponent<EnemyManager>();
        // hpMax is taken after the difficulty scaling, so the hp slider ratio uses the scaled
        // value.
        hpMax = hp;
        localization = GetComponent<CharacterLocalization>();
        // Adds this enemy's possible gold to the level's expected reward, using the same range
        // DropCoins draws from: coinsDropTimes 5 adds (3, 5), and coinsDropTimes 1 adds (0, 1).
        Manager.levelInfo.coinsReward += new Vector2(Mathf.Max(0, coinsDropTimes - 2), coinsDropTimes);
    }
    public virtual void OnStart()
    {
        if (spSlider)
        {
            spSlider.SetValue(0);
        }
        // The handlers are hooked in Start because ani is only found in Init.
        ani.state.Event += HandleEvent;
        ani.state.Start += HandleStart;
        ani.state.End += HandleEnd;
    }

    public virtual void HandleEnd(AnimationState state, int trackIndex)
    {

    }
    public virtual void HandleStart(AnimationState state, int trackIndex)
    {

    }
    public virtual void HandleEvent(AnimationState state, int trackIndex, Spine.Event e)
    {

    }

    public virtual void Hurt(HitProptery hit)
    {
        // dodgeRate is a percentage; 15 means a 15% chance to take no damage.
        if (UnityEngine.Random.Range(0f, 100f) < dodgeRate)
        {
            Dodge(hit);
        }
        else
        {
            HurtHp(hit);
        }
    }
    public virtual void Dodge(HitProptery hit)
    {
        // The damage is zeroed so that the floating text shows 0 for a dodge.
        hit.danmage = 0;
        effects.SpawnEnemyHurtText(GetComponent<Collider2D>().bounds.center, hit);
        if (hit.effectType == HitEffectType.groundHitSmall)
        {
            effects.SpawnHitEffect(hit.effectType, BottomPos());
        }
        if (hp > 0)
        {
            ani.state.SetAnimation(0, "Dodge", false);
            ani.state.AddAnimation(0, "Idle", true, 0);
        }
        AudioManager.OnAudioPlay("Slash", 0.5f, 0.5f);
    }
    public virtual void HurtHp(HitProptery hit)
    {
        // The reduction is truncated to an int before subtracting; for example, 7 damage with
        // defenseMult 0.5 gives 7 - 3 = 4.
        hit.danmage = hit.danmage - (int)(hit.danmage * defenseMult);

        // Bosses can never be killed outright by an isKill hit.
        if (isBoss)
        {
            hit.isKill = false;
        }
        if (!hit.isKill)
        {
            effects.SpawnEnemyHurtText(Collider2DBounds.center, hit);
            hp -= hit.danmage;
        }
        else
        {
            // A kill hit sets hp to 0 without spawning damage text.
            hp = 0;
        }
        if(hit.effectType == HitEffectType.groundHitSmall)
        {
            effects.SpawnHitEffect(hit.effectType,BottomPos());
        }
        else
        {
            effects.SpawnHitEffect(hit.effectType,CenterPos());
        }
        // The sp gain from damage taken only runs when an HpSlider exists, and SetSp then also
        // needs an SpSlider.
        if (slider)
        {
            SetSp(true,hit.danmage);
        }
        Transform hurtEffect = switchGroup.FindChild("Hurt");
        if (hurtEffect)
        {
            hurtEffect.GetComponent<ParticleSystem>().Play();
        }
        // The hp slider is only updated while the enemy is alive; on death Dead hides it.
        if (hp > 0)
        {
            slider.SetValue((float)hp / (float)hpMax);
            if (defenseMult <= 0)
            {
                ani.state.SetAnimation(0, "Hurt", false);
                ani.state.AddAnimation(0, "Idle", true, 0);
            }
            // Freezing only starts on a hit that leaves the enemy alive and not already frozen.
            // ani.timeScale 0 stops the animation until CheckFrozen sets it back to 1.
            if (hit.isFrozen && hp > 0&&!isFrozen)
            {
                effects.SpawnFrozenEffect(switchGroup.position,transform);
                isFrozen = true;
                ani.timeScale = 0.0f;
            }
        }
        else
        {
            ani.state.SetAnimation(0, "Dead", false);
            // isDead makes Dead run only once, even if more hits land while the Dead animation
            // plays.
            if (!isDead)
            {
                Dead();
                isDead = true;
            }
        }
    }
    public virtual void Action()
    {
        // A single target is picked at random, and the enemy acts only if a player exists.
        attackTargets = GetAttackPlayer(true);
        if (attackTargets.Count > 0)
        {
            if (sp >= 100)
            {
                Skill();
            }
            else
            {
                Attack();
            }
        }
    }
    public virtual void Attack()
    {
    }
    public virtual void Skill()
    {
    }
    /// <summary>
    /// Leaving both EnemyManager lists and being retagged "Dead" keeps GetEnemys from finding this
    /// enemy again.
    /// </summary>
    public virtual void Dead()
    {
        attackTrigger.disableCollider2d();
        CheckFrozen();
        GetComponent<Collider2D>().enabled = false;
        enemyManager.enemys.Remove(gameObject);
        enemyManager.enemyActivates.Remove(gameObject);
        gameObject.tag = "Dead";
        hp = 0;
        slider.gameObject.SetActive(false);
        if (spSlider)
        {
            spSlider.gameObject.SetActive(false);
        }
        DropCoins();
    }
    /// <summary>
    /// OnEnemyFight lets the next queued enemy act at once; only when the queue is empty does the
    /// turn pass to a pet or the player.
    /// </summary>
    public void AttackFinished()
    {
        enemyManager.enemyActivates.Remove(gameObject);
        enemyManager.OnEnemyFight();
        if (enemyManager.enemyActivates.Count == 0)
        {
            if (DataRead.getInstance().getPetManager().hasBattlePet())
            {
                PetsManager.OnPetTurn();
            }
            else
            {
                Manager.Level.OnPlayerTrun();
            }
        }
    }
    public void EnemyAttack(HitProptery hit)
    {
        for (int i = 0; i < attackTargets.Count; i++)
        {
            attackTargets[i].GetComponent<Players>().SetHp(hit);
        }
    }
    public void EnemyAttackAll(float skillMult = 1.0f,HitEffectType effect = HitEffectType.slash)
    {
        attackTargets = GetAttackPlayer(false);
        for (int i = 0; i < attackTargets.Count; i++)
        {
            HitProptery hit = GetDanmage(skillMult,effect);
            attackTargets[i].GetComponent<Players>().SetHp(hit);
        }
    }
    public HitProptery GetDanmage(float skillMult = 1.0f,HitEffectType effect = HitEffectType.slash)
    {
        HitProptery hit = new HitProptery(HitType.attack);
        hit.effectType = effect;
        // critRate is a percentage, and berserker mode forces every hit to crit.
        hit.isCrit = UnityEngine.Random.Range(0f, 100f) < critRate;
        hit.type = HitType.attack;
        if (berserkerTimes > 0)
        {
            hit.isCrit = true;
        }
        // Float Range includes both ends and the cast truncates. With danmage (10, 20), a normal
        // hit is about 10 to 20 and a crit about 20 to 30, and skillMult 1.5 then turns 18 into
        // 27.
        int crit = (int)UnityEngine.Random.Range(danmage.y, danmage.x + danmage.y);
        int noCrit = (int)UnityEngine.Random.Range(danmage.x, danmage.y);
        hit.danmage = hit.isCrit ? crit : noCrit;
        hit.danmage = (int)(hit.danmage * skillMult);
        return hit;
    }
    public void MoveToPlayer(float time, float offset = 0)
    {
        // The target point is the right edge of the player's collider plus half this enemy's
        // width, just below the player's bottom; a player with max.x 1 and an enemy 2 wide gives x
        // = 2.
        Vector3 target = GetPlayerPos(attackTargets[0]);
        // When the move finishes, the virtual MoveToPlayerCallBack runs, so subclasses can start
        // their attack there.
        HOTween.To(transform, time, new TweenParms().Prop("position", (target+new Vector3(offset,0,0)))
            .Ease(EaseType.EaseOutSine)
            .OnStepComplete(MoveToPlayerCallBack));
    }
    public void MoveBack(float time)
    {
        HOTween.To(transform, time, new TweenParms().Prop("position", startPos)
            .Ease(EaseType.EaseOutSine));
    }
    public void MoveToCenter(float time)
    {
        // This moves to (0, -2.4, 0).
        HOTween.To(transform, time, new TweenParms().Prop("position", Vector3.zero - new Vector3(0, 2.4f, 0))
            .Ease(EaseType.EaseOutSine));
    }
    public virtual void MoveToPlayerCallBack()
    {

    }
    public void MoveToCameraLeft(float time)
    {
        attackTargets = GetAttackPlayer(false);

        // The top-right screen corner gives the right edge in world x, and -0.5 mirrors it to half
        // that distance on the left; a right edge of 8 gives x = -4.
        Vector3 worldPos = Camera.main.ScreenToWorldPoint(
            new Vector3(Screen.width, Screen.height, 0));
        Vector3 pos = new Vector3(
            worldPos.x * -0.5f,
            transform.position.y,
            transform.position.z);
        HOTween.To(transform, time, new TweenParms().Prop("position", pos)
            .Ease(EaseType.EaseOutQuint));
    }

    public void MoveToZero(float time)
    {
        Vector3 pos = new Vector3(0, -1.8f, 0);
        HOTween.To(transform, time, new TweenParms().Prop("position", pos)
            .Ease(EaseType.EaseOutSine));
    }
    public void SetAnimation(string name)
    {
        ani.state.SetAnimation(0, name, false);
        ani.state.AddAnimation(0, "Idle", true, 0);
    }
    /// <summary>
    /// isStop always removes the tip, the same as isShow false; a shown tip is twice the collider's
    /// width.
    /// </summary>
    public void TargetRedSwitch(bool isShow,bool isStop = false)
    {
        if (!isStop)
        {
            if (isShow)
            {
                effects.SpawnTargetTip(Color.red, Collider2DBounds.size.x*2,transform,CenterPos());
            }
            else
            {
                Transform tip = transform.FindChild("TargetTip");
                if (tip)
                {
                    Destroy(tip.gameObject);
                }
            }
        }
        else
        {
            Transform tip = transform.FindChild("TargetTip");
            if (tip)
            {
                Destroy(tip.gameObject);
            }
        }
    }
    public Vector3 GetPlayerPos(GameObject target)
    {
        Players player = target.GetComponent<Players>();
        float tempX = target.GetComponent<Collider2D>().bounds.max.x + Collider2DBounds.size.x*0.5f;
        return new Vector3(tempX, target.GetComponent<Collider2D>().bounds.min.y-0.05f, player.targetPos().z);
    }
    public Vector3 GetPlayerCenterPos()
    {
        Players player = attackTargets[0].GetComponent<Players>();
        return player.CenterPos();
    }
    public Vector3 GetPlayerBottomPos()
    {
        Players player = attackTargets[0].GetComponent<Players>();
        return player.targetPos();
    }
    public List<GameObject> GetAttackPlayer(bool isSingle)
	{
		List<GameObject> attackTargets = new List<GameObject>();
		GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
		// One index is drawn before the loop, and single mode keeps only that player; with no
		// players the list comes back empty.
		int randomNumber = UnityEngine.Random.Range(0, players.Length);
		for (int i = 0; i < players.Length;i++ ) {
			if(isSingle)
			{
				if(randomNumber == i)
				{
					attackTargets.Add(players[i]);
				}
			}
			else
			{
				attackTargets.Add(players[i]);
			}
		}
		return attackTargets;
	}
    private void CheckFrozen()
    {
        // This only clears the visuals: it restores the animation speed, removes the FrozenEffect
        // child and plays an ice hit. isFrozen itself is reset by EnemyManager.
        Transform frozen = transform.FindChild("FrozenEffect");
        if (frozen)
        {
            ani.timeScale = 1;
            Destroy(frozen.gameObject);
            effects.SpawnHitEffect(HitEffectType.ice,CenterPos());
        }
    }
    public void SetDefense(float mult)
    {
        defenseMult = mult;
    }
    /// <summary>
    /// The enemy grows to 1.15 scale, and when the tween ends BerserkerStartCallBack spends all sp.
    /// The mode lasts 4 enemy turns.
    /// </summary>
    public void BerserkerStart(float scaleTime)
    {
        HOTween.To(transform, scaleTime, new TweenParms()
            .Prop("localScale", Vector3.one*1.15f)
            .Ease(EaseType.EaseInSine)
            .OnStepComplete(BerserkerStartCallBack));
        berserkerTimes = 4;
    }
    public virtual void BerserkerStop()
    {
        HOTween.To(transform, 0.25f, new TweenParms()
            .Prop("localScale", Vector3.one)
            .Ease(EaseType.EaseInSine));
    }
    public virtual void BerserkerStartCallBack()
    {
        ClearSp();
    }
    public Vector3 BottomPos()
    {
        // The z of switchGroup is used so that effects are drawn at the same depth as the enemy's
        // effect group.
        return new Vector3(transform.position.x, transform.position.y, switchGroup.position.z);
    }
    public Vector3 CenterPos()
    {
        return new Vector3(Collider2DBounds.center.x,Collider2DBounds.center.y, switchGroup.position.z);
    }
    public void SkillGlowAudioPlay()
    {
        AudioManager.OnAudioPlay("SkillGlow", 0.9f, 1.3f);
    }
    public void SetSp(bool isHurt = false,int _danmage = 0)
    {
        if (spSlider)
        {
            if (isHurt)
            {
                // hpMax / 2 is integer division. With hpMax 800, taking 100 damage adds 100 / 400
                // * 100 = 25 sp.
                float halfHpMax = hpMax/2;
                float hurtRatio = (float)_danmage/halfHpMax;
                sp += hurtRatio * 100;
            }
            else
            {
                // A call that is not from a hit adds a flat 25 sp.
                sp += 25;
            }
            spSlider.SetValue(sp / 100.0f);
        }
    }
    public void ClearSp()
    {
        sp = 0;
        spSlider.SetValue(sp / 100.0f);
    }
    private void DropCoins()
    {
        // The integer Range excludes its upper bound, so this gives coinsDropTimes-2 to
        // coinsDropTimes, and never less than 0.
        int times = Mathf.Max(0, UnityEngine.Random.Range(coinsDropTimes-2,coinsDropTimes+1));
        PetsManager.OnPetSpawnCoins(times);
        int[] numbers = getConiAndBagNumber();
        StartCoroutine(DropCoin(numbers, times));
        // The exp delay uses the digit sum of the lower two digits; for example, times 23 gives 2
        // + 3 = 5, which is a 0.75 s wait in AddExp.
        int tens = times / 10;
        int units = times % 10;
        StartCoroutine(AddExp(tens + units));
    }
    /// <summary>
    /// This drops exactly times coin objects and no bags, and credits times gold.
    /// </summary>
    public void AssassinDropCoins(int times)
    {
        StartCoroutine(DropCoin(new int[] { times ,0 }, times));
    }
    /// <summary>
    /// A Coin prefab is dropped into this enemy's slot, and exp is added after 0.15 s.
    /// </summary>
    void DropStoneOrDiamond()
    {
        GameObject prefab = Resources.Load<GameObject>("Items/Coin");
        GameObject go = Instantiate(prefab, BottomPos(), Quaternion.identity);
        go.transform.SetParent(transform.parent);
        StartCoroutine(AddExp(1));
    }
    IEnumerator DropCoin(int[] number,int goldNumber)
    {
        // number[0] and number[1] only set how many coin and bag objects appear; the gold actually
        // credited is goldNumber, added after all of them have dropped.
        int coinNumber = number[0];
        int coinBagNumber = number[1];
        GameObject coinGos = null;
        GameObject coinBagGo = null;
        if (coinNumber > 0)
        {
            coinGos = Resources.Load<GameObject>("Items/Coin");
        }
        if (coinBagNumber > 0)
        {
            coinBagGo = Resources.Load<GameObject>("Items/CoinBag");
        }
        for (int i = 0; i < coinNumber; i++)
        {
            // The waits grow with each coin, so four coins take 0.04 + 0.08 + 0.12 + 0.16 = 0.4 s
            // in all.
            yield return new WaitForSeconds(0.04f*(i+1));//掉落每个金币的间隔
            Vector3 randomSphere = UnityEngine.Random.insideUnitSphere;
            // x spreads up to 2 to either side, and y and z are never negative, so drops land at
            // or below BottomPos.
            Vector3 randomPos = new Vector3(randomSphere.x * 2, Mathf.Abs(randomSphere.y), Mathf.Abs(randomSphere.y * 0.01f));
            GameObject coin = Instantiate(coinGos, BottomPos() - randomPos, Quaternion.identity);
            coin.transform.SetParent(transform);
        }
        for (int i = 0; i < coinBagNumber; i++)
        {
            yield return new WaitForSeconds(0.04f * (i + 1));//掉落每个金币的间隔
            Vector3 randomSphere = UnityEngine.Random.insideUnitSphere;
            Vector3 randomPos = new Vector3(randomSphere.x * 2, Mathf.Abs(randomSphere.y), Mathf.Abs(randomSphere.y * 0.01f));
            GameObject coinBag = Instantiate(coinBagGo, BottomPos() - randomPos, Quaternion.identity);
            coinBag.transform.SetParent(transform);
        }
        if (Manager.levelInfo.levelType == LevelInfos.LevelType.Infinity)
        {
            PlayerData.setInfinityBattleTotalGold(PlayerData.getInfinityBattleTotalGold() + goldNumber);
        }
        // Gold is credited only after every drop has spawned, and in Infinity levels it is added
        // to the stored total as well.
        Manager.coins += goldNumber;
    }
    IEnumerator AddExp(int times)//加经验的延迟
    {
        yield return new WaitForSeconds(0.15f * times);
        // With exp 10, Manager.ExpMult 0.5 and a pet multiplier of 20, this gives 10 + 5 + 2 = 17.
        int targetExp = exp+(int)(exp*Manager.ExpMult)+(int)(exp*PetsManager.ExpMult.GetExpMult()*0.01f);
        effects.SpawnExpText(targetExp, CenterPos(), 2.5f);
        Manager.AddExp(targetExp);
    }
    /// <summary>
    /// 返回金币和金币袋的数量
    /// </summary>
    /// <returns></returns>
    public int[] getConiAndBagNumber()
    {
        // Up to 40 drops gives one coin per started ten (for example, 25 gives 3 coins). Above
        // that it gives bags: 41 to 99 gives one, 100 to 149 two, 150 to 199 three, and 200 or
        // more four.
        if (coinsDropTimes <= 10)
        {
            return new int[2] { 1, 0 }; 
        }
        if (coinsDropTimes > 10 && coinsDropTimes <= 20)
        {
            return new int[2] { 2, 0 }; 
        }
        if (coinsDropTimes > 20 && coinsDropTimes <= 30)
        {
            return new int[2] { 3, 0 }; 
        }
        if (coinsDropTimes > 30 && coinsDropTimes <= 40)
        {
            return new int[2] { 4, 0 }; 
        }
        if (coinsDropTimes > 40 && coinsDropTimes <= 99)
        {
            return new int[2] { 0, 1 }; 
        }
        if (coinsDropTimes > 99 && coinsDropTimes <= 149)
        {
            return new int[2] { 0, 2 }; 
        }
        if (coinsDropTimes > 149 && coinsDropTimes <= 199)
        {
            return new int[2] { 0, 3 }; 
        }
        if (coinsDropTimes > 199)
        {
            return new int[2] { 0, 4 };
        }
        return new int[2] { 1, 0 }; 
    }
    void OnEnable()
    {
        Manager.Level._enemyTrun += Handle_enemyTrun;
    }

	private void Handle_enemyTrun ()
	{
        // Once EnemyManager has cleared isFrozen, the next enemy turn removes the ice effect and
        // restarts the animation here.
        if (!isFrozen)
        {
            CheckFrozen();
        }
        // BerserkerStop runs on every turn where the count is at or below 0, and all it does is
        // tween the scale back to 1.
        berserkerTimes--;
        if (berserkerTimes <= 0)
        {
            BerserkerStop();
        }
	}
    void OnDisable()
    {
        Manager.Level._enemyTrun -= Handle_enemyTrun;
        ani.state.Event -= HandleEvent;
    }

    /// <summary>
    /// This sets the target icon back to yellow, removes the red target tip and passes this enemy
    /// to the small info panel.
    /// </summary>
    public void clearTarget()
    {
        TargetIcon.SwitchSpriteColor(Color.yellow);
        TargetRedSwitch(false, false);
        Manager.Level.OnShowEnemySmallInfo(localization, this, Vector3.zero, true);
    }
    void OnMouseExit()
    {
    }
    /// <summary>
    /// The info panel shows while the pointer is held on the enemy and hides on release, when null
    /// is passed as the enemy.
    /// </summary>
    void OnMouseDown()
    {
        ShowEnemyInfo(true);
    }
    void OnMouseUp()
    {
        ShowEnemyInfo(false);
    }
    public void ShowEnemyInfo(bool isShow)
    {
        if (isShow)
        {
            // The panel is anchored at the left edge of the spawn-time collider, at its center
            // height.
            Manager.Level.OnShowEnemyInfo(GetComponent<CharacterLocalization>(), this, 
                new Vector3(Collider2DBounds.min.x, CenterPos().y, transform.position.z));
        }
        else
        {
                Manager.Level.OnShowEnemyInfo(
                    GetComponent<CharacterLocalization>(),null,Vector3.zero);
        }
    }
}
