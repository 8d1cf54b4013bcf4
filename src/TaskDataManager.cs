/*
 * Loads task definitions by id and by type, and tracks progress counts per type and claimed
 * rewards in two Hashtables saved to TactilePlayerData as JSON. Each read or add of a count first
 * runs timeCheck, which clears both the counts and the claim flags when the server date differs
 * from the stored one. TaskData methods reach this state through DataRead.getInstance().
 */
using System.Collections;
using System.Collections.Generic;
using System;

public class TaskData {
    public int id;
    public string name;
    public TaskType taskType;
    public int value;
    public string des;
    public ItemType award1Type;
    public int award1Id;
    public int award1Num;
    public ItemType award2Type;
    public int award2Id;
    public int award2Num;

    public int getRecordCount(){
        return DataRead.getInstance().getTaskDataManager().getTaskRecord(taskType);
    }
    
    /// <summary>
    /// 是否完成了
    /// </summary>
    public bool isComplete() {
        int eCount = getRecordCount();
        // With value 5 the task is complete at a count of 5.
        return eCount >= value;
    }

    /// <summary>
    /// 设置已领取奖励
    /// </summary>
    public void setAward()
    {
        DataRead.getInstance().getTaskDataManager().setTaskAward(id);
    }

    /// <summary>
    /// 是否领取过奖励
    /// </summary>
    public bool getAward()
    {
        return DataRead.getInstance().getTaskDataManager().hasTaskAward(id);
    }
}

public class TaskDataManager
{
    private Dictionary<int, TaskData> _taskDic;
    private Dictionary<TaskType, List<TaskData>> _taskTypeDic;
    private Hashtable _taskRecordDic;
    private Hashtable _taskOverDic;
    private ServerTimeData _timeData;
    
    
    public TaskDataManager(Hashtable data) {
        // The other-data manager must be loaded before this one, because its time data drives the
        // daily reset.
        _timeData = DataRead.getInstance().getOtherDataManager().timeData;
        _taskDic = new Dictionary<int, TaskData>();
        _taskTypeDic = new Dictionary<TaskType, List<TaskData>>();
		foreach (DictionaryEntry entry in data)
        {
            Hashtable hashtable = ObjectConvertor<Object>.Object2Hashtable(entry.Value);
            TaskData td = new TaskData();
            Type type = td.GetType();
            foreach (DictionaryEntry subEntry in hashtable)
            {
                type.GetField(subEntry.Key.ToString()).SetValue(td, subEntry.Value);
            }
            _taskDic[td.id] = td;
            if (!_taskTypeDic.ContainsKey(td.taskType)) {
                _taskTypeDic[td.taskType] = new List<TaskData>();
            }
            _taskTypeDic[td.taskType].Add(td);
        }
        // Awards load before records. With no saved record, getRecordData calls resetTaskRecord,
        // which also replaces _taskOverDic with an empty table and saves it.
        getTaskAward();
        getRecordData();
    }

    /// <summary>
    /// 获得指定类型的任务
    /// </summary>
    public List<TaskData> getTaskDataByType(TaskType taskType) {
        // Throws KeyNotFoundException for a type with no tasks; getSingleTaskDataByType returns
        // only the first task of the type.
        return _taskTypeDic[taskType];
    }

    /// <summary>
    /// 获得单例类型的任务
    /// </summary>
    public TaskData getSingleTaskDataByType(TaskType taskType)
    {
        return _taskTypeDic[taskType][0];
    }

    /// <summary>
    /// 获得指定id的任务
    /// </summary>
    public TaskData getTaskDataById(int id) {
        if (_taskDic.ContainsKey(id))
        {
            return _taskDic[id];
        }
        return null;
    }

    public void addTaskRecord(TaskType taskType, int addCount = 1)
    {
        timeCheck();
        // A type with no entry reads as null, and Convert.ToInt32(null) gives 0, so the first add
        // stores addCount.
        int valueNow = Convert.ToInt32(_taskRecordDic[taskType]);
        valueNow += addCount;
        _taskRecordDic[taskType] = valueNow;
        saveRecordData();
    }

    public int getTaskRecord(TaskType taskType)
    {
        timeCheck();
        return Convert.ToInt32(_taskRecordDic[taskType]);
    }

    private void timeCheck() {
        // Without server time no reset happens, so counts carry over until the time is fetched.
        if (_timeData.isGetSeverTime)
        {
            int oldT = TactilePlayerData.GetInt("lastRecordTime", -1);
            if (oldT != -1)
            {
                DateTime t = UnixTime.ConvertIntDateTime(oldT);
                // Compares calendar dates only, so any change of day, forward or back, resets
                // counts and claims and stores the new timestamp.
                if (_timeData.getTime().Date.ToString() != t.Date.ToString())
                {
                    resetTaskRecord();
                    TactilePlayerData.SetInt("lastRecordTime", _timeData.getTimeStamp());
                }
            }
            else
            {
                // No stored time means no reset has run yet, so this resets and stamps the current
                // time.
                resetTaskRecord();
                TactilePlayerData.SetInt("lastRecordTime", _timeData.getTimeStamp());
            }            
        }
    }

    private void resetTaskRecord() {
        // Only these six types are set to zero; any other type keeps its count.
        _taskRecordDic[TaskType.Skill_Up] = 0;
        _taskRecordDic[TaskType.Equip_Up] = 0;
        _taskRecordDic[TaskType.Kill_Boss] = 0;
        _taskRecordDic[TaskType.Kill_Pass] = 0;
        _taskRecordDic[TaskType.Pet_Up] = 0;
        _taskRecordDic[TaskType.Use_Potions] = 0;
        saveRecordData();

        // Claim flags are cleared along with the counts, so each day's rewards can be claimed
        // again.
        _taskOverDic = new Hashtable();
        saveTaskAward();
    }

    public void setTaskAward(int id) {
        _taskOverDic[id] = 1;
        saveTaskAward();
    }

    public bool hasTaskAward(int id) {
        // A flag counts only when it equals 1; ids with no entry are treated as unclaimed.
        if (_taskOverDic.ContainsKey(id) && Convert.ToInt32(_taskOverDic[id]) == 1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 保存奖励领取状态
    /// </summary>
    private void saveTaskAward() {
        string stateStr = JsonConvertor<Hashtable>.Object2Json(_taskOverDic);
        TactilePlayerData.SetString("taskOver", stateStr);
    }

    private void getTaskAward()
    {
        string stateStr = TactilePlayerData.GetString("taskOver");
        if (stateStr != null && stateStr.Length > 0)
        {
            _taskOverDic = JsonConvertor<Hashtable>.Json2Object(stateStr);
        }
        else
        {
            _taskOverDic = new Hashtable();
            // The empty table is saved at once, so the key exists on the next load.
            saveTaskAward();
        }
    }

    /// <summary>
    /// 保存任务记录
    /// </summary>
    private void saveRecordData() {
        string recordStr = JsonConvertor<Hashtable>.Object2Json(_taskRecordDic);
        TactilePlayerData.SetString("taskRecord", recordStr);
    }

    /// <summary>
    /// 获得任务记录
    /// </summary>
    private void getRecordData()
    {
        string recordStr = TactilePlayerData.GetString("taskRecord");
        if (recordStr != null && recordStr.Length > 0)
        {
            _taskRecordDic = JsonConvertor<Hashtable>.Json2Object(recordStr);
        }
        else {
            _taskRecordDic = new Hashtable();
            resetTaskRecord();
        }
    }
}
