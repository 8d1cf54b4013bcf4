/*
 * Runs the endless battle menu, which MenuManager's infinity event opens or closes. It shows the
 * attempts left today and the current floor, and marks which of four hero heads are in the team
 * and still alive. Starting builds level 99999 typed Infinity and loads the "Level" scene;
 * beginning at floor 0 uses up the day's attempt. Claiming opens three prefab boxes with gold,
 * diamonds and equipment scaled by floor. After 1.5s it sets the floor back to 0 and resets each
 * hero's SP/HP. The floor stored in PlayerData is the state these steps share.
 */
using UnityEngine;
using UnityEngine.UI;
public class InfinityBattle : MonoBehaviour {
    public Text battleTimesText;
    public Text stepText;
    public GameObject group;
    public GameObject receiveAwardGroup;
    public GameObject openReceiveBtn;
    public Text battleBtnText;
    public GameObject canBattle;
    public GameObject cantBattle;
    private InfinityBox[] boxes;
    public GameObject boxPrefab;
    public GameObject boxGroup;
    public Button closeBtn;
    public Button receiveBtn;
    public Text battleGetGoldText;
    public GameObject MageHead;
    public GameObject AssassinHead;
    public GameObject ArcherHead;
    public GameObject WarriorHead;
    /// <summary>
    /// The number of team heroes still alive, worked out again by updateHeroHead; startButton
    /// refuses to start while it is 0.
    /// </summary>
    public int canBattlePlayer;
    void OnEnable()
    {
        MenuManager._infinityBattleHandler += Handler_InfinityBattle;
    }
    void OnDisable()
    {
        MenuManager._infinityBattleHandler -= Handler_InfinityBattle;
    }
    public void startButton()
    {

        if(canBattlePlayer == 0)
        {
            PromptView.promptTo("无法战斗", "当前没有角色上阵,或者上阵角色已经阵亡", "确 定");
            return;
        }
        // Only a new run at floor 0 uses the daily attempt, setting attempts left to 0 and the
        // floor to 1; continuing a run costs nothing.
        if(PlayerData.getCurInfinityBattleStep() == 0)
        {
            PlayerData.setToadyLeftInfinityBattleTimes(0);
            PlayerData.setCurInfinityBattleStep(1);
        }
        LevelInfos li = new LevelInfos();
        // The level info is built and stored in Manager's static fields before the scene loads.
        li.PreInit(99999);
        li.Init(li.levelID);
        Manager.levelInfo = li;
        Manager.levelId = li.levelID;
        Manager.levelInfo.levelType = LevelInfos.LevelType.Infinity;
        // Mission progress counts every start, continuing a run included.
        MissionManager.addMissionProgress(TaskType.Finish_Infinity, 1);
        LoadingManager.LoadingLevel("Level");
    }
    public void closeButton()
    {
        group.SetActive(false);
    }
    
    /// <summary>
    /// Removing listeners before adding one means the button runs only receiveButton. Three boxes
    /// are placed at x -150, 0 and 150 at scale 0.6; anchoredPosition is set after parenting so
    /// each box sits relative to boxGroup.
    /// </summary>
    public void openReceiveAwardPanel(){
        receiveAwardGroup.SetActive(true);
        receiveBtn.onClick.RemoveAllListeners();
        receiveBtn.onClick.AddListener(()=>{
            receiveButton();
        });
        receiveBtn.gameObject.GetComponentInChildren<Text>().text = "开启";
        battleGetGoldText.text = "x"+PlayerData.getInfinityBattleTotalGold();
        boxes = new InfinityBox[3];
        GameObject gb = Instantiate(boxPrefab, new Vector3(-150f, 0, 0), Quaternion.identity);
        gb.transform.parent = boxGroup.transform;
        gb.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        gb.GetComponent<RectTransform>().anchoredPosition = new Vector2(-150, 0);
        boxes[0] = gb.GetComponent<InfinityBox>();
        GameObject gb_1 = Instantiate(boxPrefab, new Vector3(0f, 0, 0), Quaternion.identity);
        gb_1.transform.parent = boxGroup.transform;
        gb_1.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        gb_1.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        boxes[1] = gb_1.GetComponent<InfinityBox>();
        GameObject gb_2 = Instantiate(boxPrefab, new Vector3(150, 0, 0), Quaternion.identity);
        gb_2.transform.parent = boxGroup.transform;
        gb_2.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        gb_2.GetComponent<RectTransform>().anchoredPosition = new Vector2(150, 0);
        boxes[2] = gb_2.GetComponent<InfinityBox>();
    }
    /// <summary>
    /// Rewards are rolled from floor srep using Unity's integer Random.Range, whose upper bound is
    /// excluded. Example srep=5: gold 100..149, diamonds 10..14, item 1501 count 5..14.
    /// </summary>
    public void receiveButton()
    {
        // Both buttons stay disabled until completeOpenBox runs, so the panel cannot be closed
        // while the boxes open.
        closeBtn.enabled = false;
        receiveBtn.enabled = false;
        int srep = PlayerData.getCurInfinityBattleStep();
        ItemData goldItem = ItemData.getItem(ItemType.Gold, 1, Random.Range(srep * 20, srep * 30));
        boxes[0].OpenBox(goldItem);
        ItemData diamondItem = ItemData.getItem(ItemType.Diamond, 1, Random.Range(srep * 2, srep * 3));
        boxes[1].OpenBox(diamondItem);
        ItemData equipItem = ItemData.getItem(ItemType.Equip, 1501, Random.Range(srep, srep + 10));
        boxes[2].OpenBox(equipItem);
        // After the boxes open, the same button is rewired to close the reward panel.
        receiveBtn.onClick.RemoveAllListeners();
        receiveBtn.onClick.AddListener(()=>{
            closeReceiveAwardPanel();
        });
        receiveBtn.gameObject.GetComponentInChildren<Text>().text = "关闭";
        // The string must match the method name, or the run never ends and the buttons stay
        // disabled.
        Invoke("completeOpenBox", 1.5f);
    }
    public void completeOpenBox()
    {
        closeBtn.enabled = true;
        receiveBtn.enabled = true;
        // Ends the run: the floor goes back to 0, hero SP/HP is reset, and the UI refreshes so the
        // start button shows again.
        PlayerData.setCurInfinityBattleStep(0);
        PlayerData.resetInfinitySPHP();
        updateUI();
    }
    
    /// <summary>
    /// Destroys the boxes made by openReceiveAwardPanel, so that method must have run first.
    /// </summary>
    public void closeReceiveAwardPanel()
    {
        receiveAwardGroup.SetActive(false);
        Destroy(boxes[0].gameObject);
        Destroy(boxes[1].gameObject);
        Destroy(boxes[2].gameObject);
    }
    public void Handler_InfinityBattle(bool isShow)
    {
        canBattlePlayer = 0;
        group.SetActive(isShow);
        receiveAwardGroup.SetActive(false);
        updateUI();
    }
    void updateUI()
    {
        int toadyLeftTimes = PlayerData.getToadyLeftInfinityBattleTimes();
        battleTimesText.text = "今日剩余挑战次数:"+toadyLeftTimes;
        stepText.text = "当前层数:"+PlayerData.getCurInfinityBattleStep();
        // At floor 0 the battle button depends on the attempts left; during a run it is always
        // available and the claim button is shown.
        if(PlayerData.getCurInfinityBattleStep() == 0)
        {
            battleBtnText.text = "开始挑战";
            if(toadyLeftTimes > 0)
            {
                canBattle.SetActive(true);
                cantBattle.SetActive(false);
            }else
            {
                canBattle.SetActive(false);
                cantBattle.SetActive(true);
            }
            openReceiveBtn.SetActive(false);
        }else
        {
            battleBtnText.text = "继续挑战";
            canBattle.SetActive(true);
            cantBattle.SetActive(false);
            openReceiveBtn.SetActive(true);
        }
        updateHeroHead();
    }
    void updateHeroHead()
    {
        // Team slots come from three TactilePlayerData keys; a head object's name must equal the
        // stored hero name to count as in the team.
        string[] teamKeys = new string[]{ "PlayerCreator1", "PlayerCreator2", "PlayerCreator3"};
        string[] teamNames = new string[] { TactilePlayerData.GetString(teamKeys[0]), TactilePlayerData.GetString(teamKeys[1]), TactilePlayerData.GetString(teamKeys[2])};
        canBattlePlayer = 0;
        canBattlePlayer += checkSpecialHead(MageHead, teamNames);
        canBattlePlayer += checkSpecialHead(AssassinHead, teamNames);
        canBattlePlayer += checkSpecialHead(ArcherHead, teamNames);
        canBattlePlayer += checkSpecialHead(WarriorHead, teamNames);
    }
    /// <summary>
    /// Returns 1 only for a team hero whose SPHP[0] is above 0. Any head with SPHP[0] at or below 0
    /// is shown gray whether or not it is in the team, and the select marker shows team membership.
    /// </summary>
    int checkSpecialHead(GameObject head, string[] positionName){
        string headName = head.name;
        head.transform.FindChild("icon").GetComponent<Image>().color = Color.white;
        if(headName == positionName[0] || headName == positionName[1] || headName == positionName[2])
        {
            head.transform.FindChild("select").gameObject.SetActive(true);
            int[] SPHP = PlayerData.getInfinityPlayerSPHP(headName);
            if (SPHP[0] <= 0)
            {
                head.transform.FindChild("icon").GetComponent<Image>().color = Color.gray;
            }else
            {
                return 1;
            }
        }else
        {
            head.transform.FindChild("select").gameObject.SetActive(false);
            int[] SPHP = PlayerData.getInfinityPlayerSPHP(headName);
            if (SPHP[0] <= 0)
            {
                head.transform.FindChild("icon").GetComponent<Image>().color = Color.gray;
            }
        }
        return 0;
    }
    public static void loginInit()
    {
        // Grants one attempt for the day.
        PlayerData.setToadyLeftInfinityBattleTimes(1);
    }

    public void openHelp()
    {
        SmallTipsManager.OnShowHelpGroup(HelpType.Infinity, true);
    }
}
