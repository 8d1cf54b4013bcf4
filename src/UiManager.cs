/*
 * Drives the battle HUD. It keeps the auto-fight toggle in step between saved player data and the
 * level, and shows coins and keys each frame. It animates the experience counter toward
 * Manager.exp and switches game speed, pause and resume through Time.timeScale. The level's
 * moveNextFloor event re-applies auto-fight half a second after each floor change.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

//屏幕右上角  金币 经验值  自动战斗（暂停，继续自动战斗）
public class UiManager : MonoBehaviour
{
    
    public GameObject autoFightBtn;//自动战斗开始按钮
    public GameObject cancleAutoFightBtn;//自动战斗暂停按钮
    public Text coinsText;//战斗掉落金币文本
	public Text expText;//战斗经验文本
    public Text diamondText;//战斗钻石文本
    public Text keyText;
    /// <summary>
    /// Displayed experience value, which trails Manager.exp and is clamped to it.
    /// </summary>
    float exp;//经验值
    public GameObject expUpIcon;
    public RectTransform speedGround;
    public Image speedButton;
    public GameObject optionButton;

	public GameObject coinsGroup;
	public GameObject expGroup;
    public GameObject pauseGroup;
    public GameObject potionButton;

    void Awake()
    {
        speedGround.gameObject.SetActive(false);

		coinsGroup.SetActive(true);
		expGroup.SetActive(true);
        coinsText.gameObject.SetActive(false);
        pauseGroup.SetActive(false);
    }
    void Start()
    {
        bool autoFight=PlayerData.getAutoFight();//获取本地数据是否要自动战斗
        Manager.Level.OnAutoFight(autoFight);//通知关卡是否需要自动战斗
        if (autoFight)//需不需要自动战斗
        {
            autoFightBtn.SetActive(false);
            cancleAutoFightBtn.SetActive(true);
        }
        else
        {
            autoFightBtn.SetActive(true);
            cancleAutoFightBtn.SetActive(false);
        }

        if (Manager.hasExpMult())
        {
            expUpIcon.SetActive(true);
        }
        // Tutorial levels below 3 hide both auto-fight buttons, overriding the state set above;
        // level 1 also hides the potion button.
        if (Manager.TargetLevel < 3 && !SlashTools.cancelTutorial)
        {
            autoFightBtn.SetActive(false);
            cancleAutoFightBtn.SetActive(false);
        }
        if (Manager.TargetLevel == 1 && !SlashTools.cancelTutorial)
        {
            potionButton.SetActive(false);
        }
    }
    void OnEnable()
    {
        Manager.Level.moveNextFloor += HandlemoveNextFloor;
        Manager.Level._victroy += Handle_victroy;     
    }

    void Handle_victroy(victroyType type)
    {
        // Any victory event sets the speed panel width to 71 and keeps its height.
        speedGround.sizeDelta = new Vector2(71, speedGround.sizeDelta.y);
    }

    void HandlemoveNextFloor(int id)
    {
        if (PlayerData.getAutoFight())
        {
            // The delayed check re-sends the saved auto-fight state to the level after the floor
            // change.
            Invoke("OnAutoFightCheck", 0.5f); //通知其它脚本是否要执行自动战斗
        }
    }
    IEnumerator AddExp(int _exp)
    {
        exp = Manager.exp;
        // Tweens the exp field to _exp over one second and writes it to the label each frame while
        // the tween runs.
        Holoville.HOTween.HOTween.To(this, 1.0f, "exp", _exp);
        while (Holoville.HOTween.HOTween.IsTweening(this))
        {
            expText.text = exp.ToString();
            yield return null;
        }
    }

    void OnDisable()
    {
        Manager.Level.moveNextFloor -= HandlemoveNextFloor;
        Manager.Level._victroy -= Handle_victroy;  
    }
    /// <summary>
    /// 点击自动战斗按钮时触发
    /// </summary>
    public void OnAutoFightClick()
    {
        bool autoFight=!PlayerData.getAutoFight();   //取反
        PlayerData.setAutoFight(autoFight);          //将参数写入本地数据
        OnAutoFightCheck();  
    }
    /// <summary>
    /// 通知其它脚本是否要执行自动战斗
    /// </summary>
    public void OnAutoFightCheck()
    {
        bool autoFight = PlayerData.getAutoFight();
        Manager.Level.OnAutoFight(autoFight);
        if (autoFight)
        {
            autoFightBtn.SetActive(false);
            cancleAutoFightBtn.SetActive(true);
        }
        else
        {
            autoFightBtn.SetActive(true);
            cancleAutoFightBtn.SetActive(false);
            // Turning auto-fight off also cancels a pending delayed check from a floor change.
            CancelInvoke("OnAutoFightCheck");
        }
    }
    public void OnSpeedButtonClick()
    {
        // Toggles between MySettings.BattleScale and 3x speed, saving 1 or 2 under "defaulSpeed";
        // any other current scale goes back to BattleScale.
        if (Time.timeScale==MySettings.BattleScale)
        {
            Time.timeScale = 3;
            TactilePlayerData.SetInt("defaulSpeed", 2);
            speedButton.SetSprite("X2");
        }
        else
        {
            Time.timeScale = MySettings.BattleScale;
            TactilePlayerData.SetInt("defaulSpeed", 1);
            speedButton.SetSprite("X1");
        }
    }
	void Update ()
	{
        if (coinsText)
        {
            coinsText.text = "+ " + Manager.coins.ToString("0");
        }
        if (keyText)
        {
            keyText.text = "+ " + Manager.keys.ToString();
        }


        // Time.deltaTime is scaled, so the counter stops while paused; e.g. expAddSpeed 100 at
        // 0.02 seconds per frame adds 2 per frame until it reaches Manager.exp.
        exp += Manager.expAddSpeed * Time.deltaTime;
        if (exp >= Manager.exp)
        {
            exp = Manager.exp;
        }
        expText.text = "x" + exp.ToString("0");
	}

    public void Pause()
    {
        // Pausing is ignored during the tutorial.
        if (DataRead.getInstance().getOtherDataManager().isTutorial())
        {
            return;
        }
        // A time scale of 0 freezes scaled time for all gameplay until Continue restores
        // BattleScale.
        Time.timeScale = 0;
        pauseGroup.SetActive(true);
    }

    public void Continue()
    {
        Time.timeScale = MySettings.BattleScale;
        pauseGroup.SetActive(false);
    }

    public void returnMap()
    {
        // Only restores MySettings.NormalScale.
        Time.timeScale = MySettings.NormalScale;
    }
}
