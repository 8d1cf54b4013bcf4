/*
 * Runs the end-of-level screens. On a victory event of type none, it plays a short slow-motion and
 * shows the victory banner. It then steps the level through item pickup, return to start
 * positions, removal of dead enemies and experience display on timed waits. Finally it slides in
 * the reward panel, where showAward lists and grants the drops and coins. On game over it shows
 * the fail panel, slides in the buttons and switches the background. Both paths report the level
 * end with a success flag to AnalyseUtil.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Holoville.HOTween;
using System;

//胜利界面脚本  点击 返回地图按钮
//屏幕右上角暂停按钮  暂停界面的脚本
public class VictroyGroup : MonoBehaviour
{
    public Image backGround;
    public Image rewardGround;
    public Transform buttons;
	public Transform victoryGround;
    public Transform keyGroup;

	public Transform failGround;
  
	public GameObject pauseButton;

    public GameObject[] itemAward;
    public Text levelText;

    public Text GoldText;
    public Text ExpText;

    private int oldTargetLevel;
   

	void Awake()
	{
        rewardGround.gameObject.SetActive (false);
	}

	void OnEnable ()
	{
		Manager.Level._victroy += Handle_victroy;

		Manager.Level._gameOver += Handle_gameOver;

        Manager.isOpenBox = false;
	}
    void Handle_gameOver()
    {
        GameOverShowButtons();
        
		StartCoroutine (SlashTools.BackGroundSwitch (backGround, 0.65f));
        AnalyseUtil.endLevel(Manager.levelInfo.levelID.ToString(), false);
    }
    void Handle_victroy(victroyType type)
    {
        // Only the none type starts the sequence; the sequence itself calls OnVictroy with other
        // types, and those are ignored here.
        if (type == victroyType.none)
        {
            StartCoroutine(Victroy());
        }
    }

    IEnumerator Victroy()
    {
        AnalyseUtil.endLevel(Manager.levelInfo.levelID.ToString(), true);
        if (Manager.levelInfo.levelType== LevelInfos.LevelType.Normal)                      //关卡胜利统计
        {
            MissionManager.addMissionProgress(TaskType.Kill_Pass, 1);
        }
        else if (Manager.levelInfo.levelType == LevelInfos.LevelType.Boss)                //boss战胜利统计
        {
            MissionManager.addMissionProgress(TaskType.Kill_Boss, 1);
        }


        oldTargetLevel = Manager.TargetLevel;

        pauseButton.SetActive(false);

        // Slow motion: at a 0.02 scale the 0.02 second wait lasts about one real second, then the
        // scale rises by 0.02 each frame until it reaches about 0.06, and normal speed resumes.
        Time.timeScale = 0.02f;
        yield return new WaitForSeconds(0.02f);
        while (Time.timeScale < 0.06f)
        {
            Time.timeScale += 0.02f;
            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForEndOfFrame();

        Time.timeScale = MySettings.NormalScale;


		AudioManager.OnAudioPlay ("Victory", 0.8f, 1.0f, false, 0);

        ShowVictoryGround();                          //显示VICTORY 

        // These waits run in scaled time at MySettings.NormalScale and space the level's victory
        // stages: pickup after 1 second, return and cleanup 1.5 seconds later, experience 0.5
        // seconds after that.
        yield return new WaitForSeconds (1.0f);

        Manager.Level.OnVictroy(victroyType.autoPickItem); //捡起金币

        yield return new WaitForSeconds(1.5f);

        Manager.Level.OnVictroy(victroyType.moveToPos);  //所有友军回到起始位
        Manager.Level.OnDestroyDeadEnemy();

        yield return new WaitForSeconds(0.5f);
        Manager.Level.OnVictroy(victroyType.exp);     //显示经验

        yield return new WaitForSeconds(1.5f);
        // A player level-up adds one more second before the reward panel.
        if (Manager.hasPlayerLevelUp)
        {
            yield return new WaitForSeconds(1.0f);
        }
        StartCoroutine(SlashTools.BackGroundSwitch(backGround, 0.5f));
	    ShowAwardBackground (); //显示奖励界面
        
        // The experience multiplier is cleared after the reward panel unless the player has bought
        // more EXP.
        if (!PlayerData.HasPurchaseMoreEXP())
        {
            Manager.ClearExpMult();
        }
    }
 
    void OnDisable()
    {
        Manager.Level._victroy -= Handle_victroy;

        Manager.Level._gameOver -= Handle_gameOver;
    }
        /// <summary>
    /// 显示胜利背景板
    /// </summary>
	void ShowAwardBackground ()
	{
	    rewardGround.gameObject.SetActive (true);
		// Slides the panel to y 0 and keeps its x and z; the sound callback and the button
		// callback fire when each tween finishes.
		Vector3 showPos = new Vector3 (rewardGround.transform.localPosition.x, 0, rewardGround.transform.localPosition.z);
        HOTween.To(rewardGround.transform, 0.4f, new TweenParms().Prop("localPosition", showPos).Ease(EaseType.EaseOutQuad).OnStepComplete(RewardGroundSoundPlay));
        HOTween.To(buttons, 0.35f, new TweenParms().Prop("localPosition", new Vector3(0, -270, 0)).Ease(EaseType.EaseOutQuad).OnStepComplete(ShowVictroyButtonFinished));

        // Rewards are granted here, at the same moment the panel is shown.
        showAward();
	}
    //奖励界面音效
    void RewardGroundSoundPlay()
    {
        Manager.Level.OnShowChestFinished();
    }
    void ShowButtons()
    {
        HOTween.To(buttons, 0.35f, new TweenParms().Prop("localPosition", Vector3.zero).Ease(EaseType.EaseOutQuad).OnStepComplete(ShowVictroyButtonFinished));
    }

    void GameOverShowButtons()
    {
        // The fail panel appears at once; the buttons follow after 0.75 seconds.
        failGround.gameObject.SetActive(true);
        HOTween.To(buttons, 0.35f, new TweenParms().Prop("localPosition", new Vector3(0, -270, 0)).Ease(EaseType.EaseOutQuad).Delay(0.75f));
    }
    void ShowVictroyButtonFinished ()
    {
        Manager.Level.OnShowVictroyButtonFinished();
    }

	void ShowVictoryGround ()
	{
		victoryGround.gameObject.SetActive (true);
	}

	void SwitchText (Text text, bool isShow)
	{
        // Existing tweens on the text and its transform are killed first, so show and hide calls
        // do not fight over color or scale.
        HOTween.Kill(text);
		HOTween.Kill (text.transform);

		Color color = text.color;

		// Show fades alpha to 1 over 0.5 seconds while scaling from 3x down to 1x; hide fades to 0
		// and grows back to 3x.
		if (isShow) {
			color.a = 1;
            HOTween.To(text, 0.5f, "color", color);

			text.transform.localScale = Vector3.one * 3.0f;
            HOTween.To(text.transform, 0.3f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutBack));
		} else {
			color.a = 0;
            HOTween.To(text, 0.5f, "color", color);

            HOTween.To(text.transform, 0.5f, new TweenParms().Prop("localScale", Vector3.one*3.0f).Ease(EaseType.EaseInBack));
		}
	}


	public GameObject[] itemAwardBG;
    /// <summary>
    /// 胜利界面 奖励显示统一入口
    /// </summary>
    public void showAward()
    {
        // Every slot is hidden first, then one slot is shown per reward in order, so itemAward
        // needs at least as many slots as there are rewards.
        List<ItemData> itemDatas = Manager.getRewardData();  //获取奖励掉落数据
        foreach (GameObject item in itemAward)
        {
            item.SetActive(false);
        }
        
        for (int i = 0; i < itemDatas.Count; i++)
        {
            itemAward[i].SetActive(true);
            // Pet fragments use the pet head icon and always show the fragment marker; every other
            // type is looked up as equipment.
            if (itemDatas[i].itemType == ItemType.Pet_Fragment)//宠物碎片
            {
                PetData petData = DataRead.getInstance().getPetManager().getPetData(itemDatas[i].itemId);
                itemAward[i].transform.FindChild("fragment").gameObject.SetActive(true);

                itemAward[i].transform.FindChild("icon").GetComponent<Image>().SetSprite(petData.head);

                itemAward[i].transform.FindChild("number").GetComponent<Text>().text = "x " + itemDatas[i].num;
            }
            else
            {
                EquipData equipData = DataRead.getInstance().getEquipDataManager().getEquipDataById(itemDatas[i].itemId);
                if (equipData.equipType==EquipType.Fragment)//装备碎片
                {
                    itemAward[i].transform.FindChild("fragment").gameObject.SetActive(true);
                }
                else
                {
                    itemAward[i].transform.FindChild("fragment").gameObject.SetActive(false);
                }

                itemAward[i].transform.FindChild("icon").GetComponent<Image>().sprite = equipData.getEquipIconSprite();

                itemAward[i].transform.FindChild("number").GetComponent<Text>().text = "x " + itemDatas[i].num;
            }
            // Each reward is added to the player's resources as it is displayed, and Manager.coins
            // is added as gold once after the loop.
            DataRead.getInstance().AddResource(itemDatas[i].itemType, itemDatas[i].itemId, itemDatas[i].num);//添加资源
        }
        DataRead.getInstance().AddResource(ItemType.Gold,0, Manager.coins);//添加金币资源
        GoldText.text = "+" + Manager.coins;
        ExpText.text = "+" + Manager.exp;
        levelText.text ="lv : "+TeamLevelManager.getTeamLevel();//等级
    }
    /// <summary>
    /// 获取金币倍率
    /// </summary>
    private float getGoldPro()
    {
        // Difficulty 0 gives 1x, 1 gives 1.5x and any other value 2x.
        if (Manager.difficultyLevel == 0)
        {
            return 1f;
        }
        else if (Manager.difficultyLevel == 1)
        {
            return 1.5f;
        }
        else
        {
            return 2.0f;
        }
    }

    private List<int> getRewardProbability() 
    {
		List<int> probabilities = new List<int> ();
	    // Non-tower levels read the first three entries of the pass data's drop array for the
	    // current difficulty; tower levels use a fixed 20, 35 and 45, which sum to 100.
	    if (Manager.levelInfo.levelType != LevelInfos.LevelType.Tower)
	    {
		    if (Manager.difficultyLevel == 0) {
                string[] tempProb1 = Manager.levelInfo.getPassData().dropPro1;
                // Convert.ToInt32 throws on a non-numeric entry, and an array with fewer than
                // three entries throws an index error.
                probabilities.Add(Convert.ToInt32(tempProb1[0]));
                probabilities.Add(Convert.ToInt32(tempProb1[1]));
                probabilities.Add(Convert.ToInt32(tempProb1[2]));
                
			} else if (Manager.difficultyLevel == 1) {

                string[] tempProb2 = Manager.levelInfo.getPassData().dropPro2;
                probabilities.Add(Convert.ToInt32(tempProb2[0]));
                probabilities.Add(Convert.ToInt32(tempProb2[1]));
                probabilities.Add(Convert.ToInt32(tempProb2[2]));

            } else {
                string[] tempProb3 = Manager.levelInfo.getPassData().dropPro3;
                probabilities.Add(Convert.ToInt32(tempProb3[0]));
                probabilities.Add(Convert.ToInt32(tempProb3[1]));
                probabilities.Add(Convert.ToInt32(tempProb3[2]));
            }
	    }
	    else
	    {
		    probabilities.Add(20);//装备概率
            probabilities.Add(35);//碎片概率
            probabilities.Add(45);//消耗品
	    }


        return probabilities;
    }
}
