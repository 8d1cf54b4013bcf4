/*
 * Builds and runs the mission list. Start creates one row per TaskType except None, filling it
 * from task data and the saved status, then sorts the rows by status and stacks them in the scroll
 * content. The static methods can run from anywhere. addMissionProgress counts progress only while
 * a mission is unfinished and unlocks its reward at the target, while refreshMissionStatus resets
 * every mission. Row buttons either claim the reward or close this menu and jump to the screen
 * where the mission can be done.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;

public class MissionManager : MonoBehaviour
{

    private List<MissionInfo> missionInfos;
    private DateTime now;


    public GameObject missionGo;
    public Transform content;



    // Use this for initialization
    void Start()
    {
        missionInfos = new List<MissionInfo>();
        foreach (TaskType type in Enum.GetValues(typeof(TaskType)))
        {
            if (type == TaskType.None)
                continue;

            // Each row is cloned from the missionGo template and stays inactive until it is
            // parented below.
            GameObject missionClone = Instantiate(missionGo);
            MissionInfo missionInfo = missionClone.GetComponent<MissionInfo>();
            missionInfos.Add(missionInfo);
            TaskData data = DataRead.getInstance().getTaskDataManager().getSingleTaskDataByType(type);
            missionInfo.type = type;
            missionInfo.name.text = data.name;
            missionInfo.desc.text = data.des;
            missionInfo.icon.SetSprite("Mission_" + missionInfo.type.ToString());
            missionInfo.awardIcon1.SetSprite(ItemData.getUIImageName(data.award1Type, data.award1Id));
            missionInfo.awardNumber1.text = "X" + data.award1Num;
            resetIconSize(data.award1Type, missionInfo.awardIcon1.gameObject);
            missionInfo.awardIcon2.SetSprite(ItemData.getUIImageName(data.award2Type, data.award2Id));
            missionInfo.awardNumber2.text = "X" + data.award2Num;
            resetIconSize(data.award2Type, missionInfo.awardIcon2.gameObject);


            // The status decides which single button a row shows, and only rows still in progress
            // show their progress count.
            int status = 0;
            int progressNum = 0;

            status = PlayerData.getMissionStatusByType(missionInfo.type);
            progressNum = PlayerData.getMissionProgressByType(missionInfo.type);


            missionInfo.status = status;
            if (status == (int)TaskStatus.CantReceive)
            {
                missionInfo.gotoBtn.SetActive(true);
                missionInfo.progress.text = progressNum + "/" + data.value;
                missionInfo.hasReceiveBtn.SetActive(false);
                missionInfo.receiveBtn.SetActive(false);
            }
            else if (status == (int)TaskStatus.CanReceive)
            {
                missionInfo.gotoBtn.SetActive(false);
                missionInfo.hasReceiveBtn.SetActive(false);
                missionInfo.receiveBtn.SetActive(true);
            }
            else if (status == (int)TaskStatus.HasReceive)
            {
                missionInfo.gotoBtn.SetActive(false);
                missionInfo.hasReceiveBtn.SetActive(true);
                missionInfo.receiveBtn.SetActive(false);
            }


            // The foreach variable is declared inside the loop, so each listener captures its own
            // row.
            missionInfo.gotoBtn.GetComponent<Button>().onClick.AddListener(() =>
            {
                gotoBtn(missionInfo);
            });

            missionInfo.receiveBtn.GetComponent<Button>().onClick.AddListener(() =>
            {
                AudioManager.OnAudioPlay("Button01");
                receiveAward(missionInfo);
            });
        }
        // Sorting happens before parenting, so the order of children in the content follows the
        // status order.
        missionInfos.Sort();
        RectTransform contentRect = content.GetComponent<RectTransform>();
        foreach (MissionInfo info in missionInfos)
        {
            // Each row adds 145 to the content height, plus 10 padding after the loop; for
            // example, 10 rows grow it by 1460.
            contentRect.sizeDelta += new Vector2(0, 145);
            info.gameObject.SetActive(true);

            info.gameObject.transform.SetParent(content);
            info.gameObject.transform.localScale = Vector3.one;
        }
        contentRect.sizeDelta += new Vector2(0, 10);
        content.transform.localPosition = new Vector3(0, -800, 0);

    }

    public static void refreshMissionStatus()
    {
        // Every mission except None goes back to not-yet-claimable with zero progress.
        foreach (TaskType type in Enum.GetValues(typeof(TaskType)))
        {
            if (type == TaskType.None)
                continue;
            PlayerData.setMissionStatusByType(type, TaskStatus.CantReceive);
            PlayerData.setMissionProgressByType(type, 0);
        }
    }

    private void resetIconSize(ItemType type, GameObject go)
    {
        // Only these icon types are resized; other types keep the prefab size.
        if (type == ItemType.Diamond || type == ItemType.Gold)
        {
            go.GetComponent<RectTransform>().sizeDelta = new Vector2(38, 38);
        }
        else if (type == ItemType.Equip)
        {
            go.GetComponent<RectTransform>().sizeDelta = new Vector2(70, 70);
        }
    }

    private DateTime GetLastDate()
    {
        // Falls back to a fixed default when no refresh time has been stored.
        return DateTime.Parse(TactilePlayerData.GetString("MissionRefreshTime", "1999-11-11 00:00:00"));
    }

    private void SetLastDate()
    {
        // Only the date part of now is kept, and the stored time is always midnight.
        string lastDate = now.ToShortDateString() + " 00:00:00";
        TactilePlayerData.SetString("MissionRefreshTime", lastDate);
    }



    public void receiveAward(MissionInfo missionInfo)
    {
        // The stored status is checked again rather than the row's cached status, so a reward can
        // be claimed only once.
        int status = PlayerData.getMissionStatusByType(missionInfo.type);
        if (status != (int)TaskStatus.CanReceive)
            return;
        TaskData data = DataRead.getInstance().getTaskDataManager().getSingleTaskDataByType(missionInfo.type);
        DataRead.getInstance().AddResource(data.award1Type, data.award1Id, data.award1Num);
        DataRead.getInstance().AddResource(data.award2Type, data.award2Id, data.award2Num);
        PlayerData.setMissionStatusByType(missionInfo.type, TaskStatus.HasReceive);
        missionInfo.gotoBtn.SetActive(false);
        missionInfo.hasReceiveBtn.SetActive(true);
        missionInfo.receiveBtn.SetActive(false);
        // Passing false to the tip check follows a claim; addMissionProgress passes true when a
        // mission becomes claimable.
        MissionTips.OnCheckMissionTips(false);
    }

    public void gotoBtn(MissionInfo missionInfo)
    {
        // close destroys this object, but Unity destroys it at the end of the frame, so the
        // GetComponent<Settings>() call below still works.
        close();
        // Equipment and skill missions open the player info camera on the matching tab; the other
        // types route through Settings or UIButtonManager.
        if (missionInfo.type == TaskType.Equip_Up)
        {
            UIController.Instance.closeUICamera();
            UIController.Instance.closePlayerSelectCamera();
            GameObject p = UIController.Instance.showPlayerInfoCamera();
            p.GetComponent<MyPlayerSettings>().EquipButton();
        }
        else if (missionInfo.type == TaskType.Kill_Boss || missionInfo.type == TaskType.Kill_Pass || missionInfo.type == TaskType.Use_Potions)
        {
            GetComponent<Settings>().LevelButton();
        }
        else if (missionInfo.type == TaskType.Pet_Up)
        {
            UIButtonManager.Instance.buttonClick(UIButtonEnum.Pet);
        }
        else if (missionInfo.type == TaskType.Finish_Infinity)
        {
            UIButtonManager.Instance.buttonClick(UIButtonEnum.Infinity);
        }
        else if (missionInfo.type == TaskType.Finish_Tanxian)
        {
            UIButtonManager.Instance.buttonClick(UIButtonEnum.Tanxian);
        }
        else if (missionInfo.type == TaskType.Finish_Xunbao)
        {
            UIButtonManager.Instance.buttonClick(UIButtonEnum.Xunbao);
        }
        else if (missionInfo.type == TaskType.Skill_Up)
        {
            UIController.Instance.closeUICamera();
            UIController.Instance.closePlayerSelectCamera();
            GameObject p = UIController.Instance.showPlayerInfoCamera();
            p.GetComponent<MyPlayerSettings>().SkillButton();
        }
    }

    public static void addMissionProgress(TaskType type, int value = 1)
    {
        int status = PlayerData.getMissionStatusByType(type);
        // Progress is counted only while a mission is unfinished, so calls after it becomes
        // claimable or claimed change nothing.
        if (status != (int)TaskStatus.CantReceive)
            return;
        value += PlayerData.getMissionProgressByType(type);
        PlayerData.setMissionProgressByType(type, value);
        TaskData data = DataRead.getInstance().getTaskDataManager().getSingleTaskDataByType(type);
        // For example, with a target of 3 and a saved progress of 2, one more call reaches 3 and
        // makes the mission claimable.
        if (value >= data.value)
        {
            PlayerData.setMissionStatusByType(type, TaskStatus.CanReceive);
            MissionTips.OnCheckMissionTips(true);
        }
    }

    public void close()
    {
        MenuManager.OnSettings(false);
        Destroy(this.gameObject);
    }

}
