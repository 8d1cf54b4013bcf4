/*
 * Sets up one tower challenge entry from the team level and the daily challenge count, once in
 * Awake. When both allow it, a tower-type LevelInfos is built for one of three fixed level ids
 * chosen by index, and Click hands it to the level-info screen.
 */
using UnityEngine;
using UnityEngine.UI;
public class TowerFight : MonoBehaviour {
	public int  limitLevel;//通天塔限制等级
	public int index;
	LevelInfos infos;
	public GameObject lockObj;
	public GameObject fightObj;
	public Text lockTxt;
	public Text numTxt;
	void Awake () {
		// A daily-reset counter; getValue is the number of challenges left and getMaxValue the
		// daily limit.
		EveryDayResetData countData =  DataRead.getInstance().getOtherDataManager().towerFightCountData;
		// The level gate is checked first; below it, the lock shows without changing lockTxt.
		if(TeamLevelManager.teamLevel >= limitLevel){
			if(countData.getValue()>0){
				lockObj.SetActive(false);
				fightObj.SetActive(true);
				//创建 localInfo
				infos = new LevelInfos();
				infos.levelType = LevelInfos.LevelType.Tower;
				// Manager.levelInfo is replaced during Awake for every entry that unlocks.
				Manager.levelInfo = infos;
				Manager.levelId = infos.levelID;
				//根据是那个id进行初始化
				if(index == 1){
					infos.PreInit (10001);
					infos.Init (10001);
				}else if(index == 2){
					infos.PreInit (10002);
					infos.Init (10002);
				}else{
					infos.PreInit (10003);
					infos.Init (10003);
				}
			}else{
				lockObj.SetActive(true);
				fightObj.SetActive(false);
				lockTxt.text = "没有挑战次数";
			}
		}else{
			lockObj.SetActive(true);
			fightObj.SetActive(false);
		}
		// numTxt is optional; the count shows, for example, as "2/3".
		if(numTxt != null){
			numTxt.text =countData.getValue().ToString()+"/"+countData.getMaxValue().ToString();
		}
		
	}
	/// <summary>
	/// Both conditions are checked again because they may have changed since Awake; infos exists
	/// only when they held there.
	/// </summary>
	public void Click(){
		if(DataRead.getInstance().getOtherDataManager().towerFightCountData.getValue()>0 && TeamLevelManager.teamLevel >= limitLevel){
			// Needs a Settings component on a parent object.
			GetComponentInParent<Settings>().closeTowerPanel();
			MenuManager.OnLevelInfo (infos);
		}
	}
	                                                   
}
