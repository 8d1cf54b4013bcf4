/*
 * Drives the treasure-hunt screen. It shows the hunt's state from the shared treasureData, spawns
 * the chosen player and up to two pets at their positions, and handles start, stop, settlement and
 * selection clicks. Every method reads and writes the same treasureData reached through DataRead,
 * and initWorkState is called after each status change to redraw the labels. Update shows the
 * countdown while the status is Working; once the remaining time reaches zero it switches the
 * status to Settlement and records mission progress. Selecting a slot goes through selectButton
 * and selectSure, which open the selection panel; selectOk then stores the choice and rebuilds
 * only that slot's model.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;


public class TreasureWorld : MonoBehaviour {

	public enum SelectType{
		Player,
		Pet,
	}

	public GameObject cdTimeObj;
	public Text cdTxt;
	public MagnifierRound magnifier;
	public Text diamondNumTxt;
	public Text goldNumTxt;
	public Text hpPotionNumTxt;
	public Text spPotionNumTxt;
	public Text resurgencePotionNumTxt;
	public Text stone1NumTxt;
	public Text stone2NumTxt;
	public Text stone3NumTxt;
	public Text buttonTxt;
	public GameObject petPosition;
	public GameObject petPosition2;
	public GameObject playerPosition;
	public Button petSelectButton;
	public Button petSelectButton2;
	public Button playerSelectButton;
	public TreasureSelect selectPanel;
	public TreasureGet treasureGet;

	/// <summary>
	/// Model spawned for the chosen player; initPlayer destroys it and replaces it.
	/// </summary>
	private Players player;
	/// <summary>
	/// Spawned models for the first and second pet slots; null while a slot has no model.
	/// </summary>
	private GameObject pet;
	private GameObject pet2;
	/// <summary>
	/// Update refreshes the countdown only once this is above 30.
	/// </summary>
	private int _workGapCount;

	/// <summary>
	/// Hides both popups first, then builds the models and labels from the stored selection, so a
	/// hunt already in progress is shown as soon as the screen opens.
	/// </summary>
	void Awake () {
		selectPanel.gameObject.SetActive (false);
		treasureGet.gameObject.SetActive (false);
		_workGapCount = 1000;
		initPlayer ();
		initPets ();
		initWorkState ();
	}

	void Update () {
		// Only the Working status needs per-frame work; any other status stops the magnifier
		// animation in the else branch.
		if (DataRead.getInstance ().getOtherDataManager ().treasureData.workStatus == TreasureData.TreasureStatus.Working) {
            if (_workGapCount > 30) {
                // Without server time the countdown is not shown: the label is replaced and the
                // frame ends before the remaining time is read.
                if (!DataRead.getInstance().getOtherDataManager().timeData.isGetSeverTime) {
                    cdTxt.text = "寻宝中需要联网";
                    return;
                }
                // At zero or below, the hunt moves to Settlement only once, because the status
                // change takes the next frame out of this branch.
                if (DataRead.getInstance().getOtherDataManager().treasureData.remainingTime > 0) {
                    cdTxt.text = "寻宝倒计时: "+UnixTime.getTimeStr (DataRead.getInstance ().getOtherDataManager ().treasureData.remainingTime);
                    magnifier.isStartRound = true;
                } else {
                    DataRead.getInstance().getOtherDataManager().treasureData.workStatus=TreasureData.TreasureStatus.Settlement;
                    // Redraws the button and labels for Settlement before the mission counter is
                    // advanced by one.
                    initWorkState();
					MissionManager.addMissionProgress(TaskType.Finish_Xunbao, 1);
                }
            } else {
                _workGapCount++;
            }

            
		} else {
			magnifier.isStartRound = false;
		}
	}

	/// <summary>
	/// Sets the action button text and status line for each of the three states, then fills the
	/// history counters. In Working it leaves cdTxt to Update and raises _workGapCount above 30, so
	/// the next frame shows the countdown at once.
	/// </summary>
	public void initWorkState(){
        if (DataRead.getInstance().getOtherDataManager().treasureData.workStatus == TreasureData.TreasureStatus.Working) {
            buttonTxt.text = "停止寻宝";
            _workGapCount=10000;
        } else if (DataRead.getInstance().getOtherDataManager().treasureData.workStatus == TreasureData.TreasureStatus.Settlement) {
            buttonTxt.text = "开启宝藏";
            cdTxt.text="寻宝已结束,请开启宝藏";
        } else {
            buttonTxt.text = "开始寻宝";
            cdTxt.text="尚未开始寻宝";
        }
		// Diamond and gold use item id 0. Each potion uses the id of its potion type's data, and
		// the three stones use the first three entries of the Strengthen equip list, so that list
		// needs at least three items.
		diamondNumTxt.text = DataRead.getInstance ().getOtherDataManager ().treasureData.getHistoryItem (ItemType.Diamond, 0).ToString();
		goldNumTxt.text = DataRead.getInstance ().getOtherDataManager ().treasureData.getHistoryItem (ItemType.Gold, 0).ToString();
		hpPotionNumTxt.text = "x"+DataRead.getInstance ().getOtherDataManager ().treasureData.getHistoryItem (ItemType.Potions, DataRead.getInstance ().getPotionsDataManager ().getPotionsData (PotionType.HpPotion).id).ToString();
		spPotionNumTxt.text = "x"+DataRead.getInstance ().getOtherDataManager ().treasureData.getHistoryItem (ItemType.Potions, DataRead.getInstance ().getPotionsDataManager ().getPotionsData (PotionType.SpPotion).id).ToString();
		resurgencePotionNumTxt.text = "x"+DataRead.getInstance ().getOtherDataManager ().treasureData.getHistoryItem (ItemType.Potions, DataRead.getInstance ().getPotionsDataManager ().getPotionsData (PotionType.ResurgencePotion).id).ToString();
		stone1NumTxt.text = "x"+DataRead.getInstance ().getOtherDataManager ().treasureData.getHistoryItem(ItemType.Equip, DataRead.getInstance().getEquipDataManager().getEquipTypeList(EquipType.Strengthen)[0].id).ToString();
		stone2NumTxt.text ="x"+ DataRead.getInstance ().getOtherDataManager ().treasureData.getHistoryItem(ItemType.Equip, DataRead.getInstance().getEquipDataManager().getEquipTypeList(EquipType.Strengthen)[1].id).ToString();
		stone3NumTxt.text ="x"+ DataRead.getInstance ().getOtherDataManager ().treasureData.getHistoryItem(ItemType.Equip, DataRead.getInstance().getEquipDataManager().getEquipTypeList(EquipType.Strengthen)[2].id).ToString();
	}

	/// <summary>
	/// Acts by status. During a hunt it asks to break off, but only when server time is available.
	/// In Settlement it opens the reward panel. Otherwise it starts a hunt when server time is
	/// available and at least one slot holds a selection.
	/// </summary>
	public void workClick(){
		if (DataRead.getInstance ().getOtherDataManager ().treasureData.workStatus == TreasureData.TreasureStatus.Working) {
			if (DataRead.getInstance ().getOtherDataManager ().timeData.isGetSeverTime) {
				PromptView.promptTo ("提示", "中断寻宝将只能获得少量金币收益,是否中断", "确 定", "取 消", sureBreakOff, null);
			} else {
				PromptView.promptTo ("提示", "中断寻宝需要网络连接", "确 定", null, null, null);
			}
		} else if (DataRead.getInstance ().getOtherDataManager ().treasureData.workStatus == TreasureData.TreasureStatus.Settlement){
            treasureGet.gameObject.SetActive(true);
        } else {

			if (DataRead.getInstance ().getOtherDataManager ().timeData.isGetSeverTime) {
				// "-1" marks an empty slot; a single filled slot among the two pets and the player
				// is enough to start.
				if (DataRead.getInstance ().getOtherDataManager ().treasureData.petSelect != "-1" || DataRead.getInstance ().getOtherDataManager ().treasureData.petSelect2 != "-1" || DataRead.getInstance ().getOtherDataManager ().treasureData.playerSelect != "-1") {
					DataRead.getInstance ().getOtherDataManager ().treasureData.startWork ();
					initWorkState ();
				} else {
					PromptView.promptTo ("提示", "请先选择宠物或角色进行寻宝", "确 定", null, null, null);
				}

			} else {
				PromptView.promptTo ("提示", "开始寻宝需要网络连接", "确 定", null, null, null);
			}
		}
	}


	/// <summary>
	/// Callback from the break-off prompt. Cancel leaves the hunt running; confirm calls
	/// breakOffWork and redraws the state.
	/// </summary>
	private void sureBreakOff(bool isSure,object data){
		if (isSure) {
			DataRead.getInstance ().getOtherDataManager ().treasureData.breakOffWork ();
			initWorkState ();
		}
	}


	/// <summary>
	/// Rebuilds the player model for the stored playerSelect id. Any old model is destroyed first,
	/// and when the id is "-1" nothing new is spawned. The clone comes from ObjectBuffer by id, is
	/// placed at half size under playerPosition, and gets a click trigger for slot 2.
	/// </summary>
	private void initPlayer(){
		if (player != null) {
			Destroy (player.gameObject);
		}
		string id=DataRead.getInstance().getOtherDataManager().treasureData.playerSelect;
        if (id != "-1") {
            player = ObjectBuffer.CloneObject(id).GetComponent<Players>();
            player.transform.parent = playerPosition.transform;
            player.transform.localPosition = new Vector3(0, 0.1f, 0);
            player.transform.localScale = Vector3.one * 0.5f;
            player.gameObject.SetActive(true);

            TreasureSelectTrigger selectTrigger = player.gameObject.AddComponent<TreasureSelectTrigger>();
            // Clicking the model starts the same selection flow as the player button.
            selectTrigger.onClick = () =>
            {
                selectButton(2);
            };
            //将头像隐藏
            playerSelectButton.transform.FindChild("group").gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Index -1 rebuilds both pet slots, 0 only the first and 1 only the second. For each slot, the
    /// old model is deactivated, detached and destroyed. If the slot holds an id, a new model is
    /// then loaded from Resources under Pets/ using the pet data's model name.
    /// </summary>
    private void initPets(int index = -1) {
        if (index == -1 || index == 0) {
            if (pet != null) {
                pet.SetActive(false);
                // Detaching moves the model out from under petPosition at once, because Destroy
                // only removes it at the end of the frame.
                pet.transform.parent = null;
                Destroy(pet);
                pet = null;
            }
            if (DataRead.getInstance().getOtherDataManager().treasureData.petSelect != "-1") {
                // petSelect holds a pet id as text and is parsed to int; if PetData comes back
                // null, the slot stays without a model.
                PetData data = DataRead.getInstance().getPetManager().getPetData(int.Parse(DataRead.getInstance().getOtherDataManager().treasureData.petSelect));
                if (data != null) {
                    GameObject prefab = Resources.Load<GameObject>("Pets/" + data.model);
                    pet = Instantiate(prefab);
                    pet.transform.parent = petPosition.transform;
                    pet.transform.localPosition = new Vector3(0, 0.1f, 0);
                    //宠物方向问题,部分宠物朝向是右,决定方向
                    Vector3 scale = pet.transform.localScale;
                    // x is the sign of the prefab's x scale. For a prefab scaled -2, x is -1 and
                    // the final x scale is -0.5, so the facing is kept while the size is halved.
                    float x = scale.x / Math.Abs(scale.x);
                    pet.transform.localScale = new Vector3(x, 1, 0) * 0.5f;

                    TreasureSelectTrigger selectTrigger = pet.gameObject.AddComponent<TreasureSelectTrigger>();
                    selectTrigger.onClick = () =>
                    {
                        selectButton(0);
                    };
                    //将碰撞开启以便触发
                    BoxCollider2D box = pet.gameObject.GetComponent<BoxCollider2D>();
                    box.enabled = true;
                    //将头像隐藏
                    petSelectButton.transform.FindChild("group").gameObject.SetActive(false);
                }
            }
        }

        if (index == -1 || index == 1) {
            if (pet2 != null) {
                pet2.SetActive(false);
                pet2.transform.parent = null;
                Destroy(pet2);
                pet2 = null;
            }
            if (DataRead.getInstance().getOtherDataManager().treasureData.petSelect2 != "-1") {
                // The second slot repeats the first slot's steps with petSelect2, petPosition2,
                // petSelectButton2 and selection index 1.
                PetData data2 = DataRead.getInstance().getPetManager().getPetData(int.Parse(DataRead.getInstance().getOtherDataManager().treasureData.petSelect2));
                if (data2 != null) {
                    GameObject prefab = Resources.Load<GameObject>("Pets/" + data2.model);
                    pet2 = Instantiate(prefab);
                    pet2.transform.parent = petPosition2.transform;
                    pet2.transform.localPosition = new Vector3(0, 0.1f, 0);
                    //宠物方向问题,部分宠物朝向是右,决定方向
                    Vector3 scale = pet2.transform.localScale;
                    float x = scale.x / Math.Abs(scale.x);
                    pet2.transform.localScale = new Vector3(x, 1, 0) * 0.5f;

                    
                    TreasureSelectTrigger selectTrigger = pet2.gameObject.AddComponent<TreasureSelectTrigger>();
                    selectTrigger.onClick = () =>
                    {
                        selectButton(1);
                    };
                    //将碰撞开启以便触发
                    BoxCollider2D box = pet2.gameObject.GetComponent<BoxCollider2D>();
                    box.enabled = true;
                    //将头像隐藏
                    petSelectButton2.transform.FindChild("group").gameObject.SetActive(false);
                }
            }
        }
    }

	/// <summary>
	/// Receives the chosen key after selection. Index 0 or 1 writes that pet slot and rebuilds only
	/// it; any other index writes playerSelect and rebuilds the player.
	/// </summary>
	public void selectOk(int index,string key){
        if (index == 0) {
            DataRead.getInstance().getOtherDataManager().treasureData.petSelect = key;
            initPets(0);
        } else if (index == 1) {
            DataRead.getInstance().getOtherDataManager().treasureData.petSelect2 = key;
            initPets(1);
        } else {
            DataRead.getInstance().getOtherDataManager().treasureData.playerSelect = key;
            initPlayer();
        }
	}

    /// <summary>
    /// Entry point for slot clicks: 0 and 1 are the pets, 2 is the player. During a hunt it asks
    /// first and passes the index as the prompt data; otherwise it calls selectSure directly as if
    /// confirmed.
    /// </summary>
    public void selectButton(int index)
    {
        if (DataRead.getInstance().getOtherDataManager().treasureData.workStatus == TreasureData.TreasureStatus.Working)
        {
			PromptView.promptTo ("提示", "寻宝状态中选择角色或宠物将中断寻宝", "确 定", "取 消", selectSure, index);
        }
        else {
			selectSure (true, index);
		}
    }

	/// <summary>
	/// With server time, it calls breakOffWork and redraws the state, even when no hunt is running,
	/// then opens the panel for the index unboxed from data. Without server time, only a prompt is
	/// shown.
	/// </summary>
	private void selectSure(bool isSure,object data){
		if (isSure) {
            //没网拒绝中断寻宝
            if(DataRead.getInstance().getOtherDataManager().timeData.isGetSeverTime)
            {
                DataRead.getInstance().getOtherDataManager().treasureData.breakOffWork();
                initWorkState();
                selectPanel.setSelect((int)data);
            }
            else
            {
                PromptView.promptTo("提示", "中断寻宝需要网络连接", "确 定", null, null, null);
            }
			
		}
	}


    /// <summary>
    /// Opens the help group for the treasure hunt.
    /// </summary>
    public void openHelp()
    {
        SmallTipsManager.OnShowHelpGroup(HelpType.Xunbao, true);
    }
}
