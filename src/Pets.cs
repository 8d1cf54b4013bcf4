/*
 * Base class for pets that fight. Start routes the Spine skeleton's event and complete callbacks
 * to the virtual HandleEvent and HandleComplete, and OnEnable subscribes to PetsManager's turn,
 * group-close and coin events; subclasses override HandleEvent, Handle_petTurn and ToBattle. The
 * helpers pick random enemies, tween the pet to a target and back to its start position, take
 * damage from the in-battle pet's skill value and roll crits. Awake clears the shared experience
 * multiplier, which SlimeBabe sets again after calling it.
 */
using UnityEngine;
using Holoville.HOTween;

public class Pets : MonoBehaviour
{           
    public Vector2 defaultDanmage;

    public float defaultProperty;
    public float countPerLevel;

    public PetsType petType;
    public PetColorType colorType;

	public SpriteRenderer star;

    public SkeletonAnimation ani;

    [HideInInspector]
    public GameObject attackTarget;

    [HideInInspector]
    public GameObject[] attackTargets;

    [HideInInspector]
    public EffectManager effects;
    
    /// <summary>
    /// Position at Start; MoveBack always returns here.
    /// </summary>
    private Vector3 startPos;

    public virtual void Awake()
    {
        PetsManager.ExpMult.ClearExpMult();
        GameObject go = GameObject.Find("EffectManager");
        if (go)
        {
            effects = go.GetComponent<EffectManager>();
        }
    }

	public int levelMax{
		get{
			return DataRead.getInstance().getPetUpDataManager().getPetUpMaxLevel();
		}
	}
   
    public virtual void Start()
    {
        // ani must be assigned before Start, since its state is subscribed here.
        ani.state.Event += HandleEvent;
        ani.state.Complete += HandleComplete;
        startPos = transform.position;
    }

    public virtual void HandleComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        // Hands the turn back when the completed state's text is Skill or Attack; subclasses with
        // other clip names override this.
        if (state.ToString() == "Skill" || state.ToString() == "Attack")
        {
            Manager.Level.OnPlayerTrun();
        }
    }
    void OnEnable()
    {
        PetsManager._petTurn += Handle_petTurn;
        PetsManager._openPetGroup += Handle_openPetGroup;
        PetsManager._petSpawnCoins += Handle_petSpawnCoins;
    }
    public virtual void Handle_petSpawnCoins(int _coins)
    {
	}
    void Handle_openPetGroup(bool isOpen)
    {
        if (!isOpen)
        {
            // Closing the pet group destroys every pet enabled at that moment.
            Destroy(gameObject);
        }
    }
    public virtual void HandleEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {

    }

    public virtual void Handle_petTurn()
    {

    }
    private void OnDisable()
    {
        PetsManager._petTurn -= Handle_petTurn;
        PetsManager._openPetGroup -= Handle_openPetGroup;
        PetsManager._petSpawnCoins -= Handle_petSpawnCoins;
    }
    //播放动画
    public void PlayAnimation(string animationName)
    {
        // Plays the clip once on track 0 and queues a looping Idle after it.
        ani.state.SetAnimation(0, animationName, false);
        ani.state.AddAnimation(0, "Idle", true, 0);
    }
    //是否暴击
    public bool IsCrit()
    {
        // A float in 0 to 100 at or below 10, so about one attack in ten crits.
        return Random.Range(0f, 100f) <= 10;
    }


    public void SetPetStar(PetStarType _type)
    {
    }

	public int GetDanamage(){
        // The value is the in-battle pet's skill value, whichever pet calls this.
        return DataRead.getInstance().getPetManager().getToBattleUserPetData().getSkillValue();
	}

    public void MoveToTarget(float _time)
    {
        attackTarget=GetAttackTraget();
        // Stops at the left edge of the target's collider, 0.1 below its pivot, keeping the pet's
        // own depth.
        Vector3 target = new Vector3(attackTarget.GetComponent<Collider2D>().bounds.min.x, attackTarget.transform.position.y-.1f, transform.position.z);
        HOTween.To(transform, _time, new TweenParms().Prop("position", target).Ease(EaseType.EaseOutSine));
    }
    public void MoveBack(float _time)
    {
		HOTween.To(transform, _time, new TweenParms().Prop("position",startPos).Ease(EaseType.EaseOutSine));
    }

    public Vector3 GetAttackTargetPos()
    {
        GameObject go = GetAttackTraget();
        return go.GetComponent<Collider2D>().bounds.center;
    }

    public GameObject GetAttackTraget()
    {
        GameObject[] gos = GameObject.FindGameObjectsWithTag("Enemy");
        // Picks uniformly among Enemy-tagged objects, so separate calls may return different
        // enemies.
        return gos[Random.Range(0, gos.Length)];
    }

    public GameObject GetHpLessPlayer()
    {
        // min starts at 1, so only players whose slider reads below 1 count. With values 1, 0.4
        // and 0.7 the 0.4 player is returned, and with all at 1 the result is null.
        float min = 1;
        GameObject target = null;
        GameObject[] gos = GameObject.FindGameObjectsWithTag("Player");
        if (gos.Length > 0)
        {
            foreach (var go in gos)
            {
                Players player = go.GetComponent<Players>();
                if (player.hpSlider.GetValue() < min)
                {
                    min = player.hpSlider.GetValue();
                    target = go;
                }
            }
        }
        return target;
    }

    /// <summary>
    /// 得到所有的player
    /// </summary>
    public GameObject[] GetAllPlayer()
    {
        return GameObject.FindGameObjectsWithTag("Player");
    }
    /// <summary>
    /// 得到所有敌人
    /// </summary>
    public GameObject[] GetAllEnemies()
    {
        return GameObject.FindGameObjectsWithTag("Enemy");
    }

    //宠物信息
    public PetInfos petInfos(PetSlotType _slotType,int star=1)
    {
        // Only Chinese picks the CN text and every other language gets EN; both return null unless
        // overridden.
        if (Application.systemLanguage==SystemLanguage.Chinese)
        {
            return petInfos_CN(_slotType,star);
        }
        else
        {
            return petInfos_EN(_slotType,star);
        }
    }
    public virtual PetInfos petInfos_CN(PetSlotType _slotType,int star=1)
    {
        return null;
    }
    public virtual PetInfos petInfos_EN(PetSlotType _slotType,int star=1)
    {
        return null;
    }

    public virtual void ToBattle()
    {

    }
}
