/*
 * Owns the shared server clock and the timers built on it, plus a lazily created treasure record.
 * The clock is created first because each timer receives its getTimeStamp and
 * isCheckCanGetSeverTime methods as delegates, so all timers read the same server-adjusted time
 * and availability flag.
 */
using UnityEngine;

public class OtherDataManager {
    //服务器时间管理
    private ServerTimeData _timeData;
    //体力值回复管理
    private TimeUpData _energyUpData;
    //重置计时器 -- 玩家每天的已使用体力购买次数
    private EveryDayResetData _buyEnergyCountData;
    //重置计时器 -- 玩家每天的已使用挑战塔次数
    private EveryDayResetData _towerFightCountData;

    private TreasureData _treasureData;

    public OtherDataManager() {
        _timeData = new ServerTimeData();
        //体力管理
        _energyUpData = new TimeUpData("energy", _timeData.getTimeStamp, _timeData.isCheckCanGetSeverTime);
        _energyUpData.init(5 * 60, 100);
        //购买体力次数记录
        _buyEnergyCountData = new EveryDayResetData("buyEnergy", _timeData.getTimeStamp, _timeData.isCheckCanGetSeverTime);
        _buyEnergyCountData.init(5);
        //挑战塔的次数
        _towerFightCountData = new EveryDayResetData("towerFight", _timeData.getTimeStamp, _timeData.isCheckCanGetSeverTime);
        _towerFightCountData.init(3);
    }

    public ServerTimeData timeData {
        get {
            return _timeData;
        }
    }
    public TimeUpData EnergyUpData {
        get {
            return _energyUpData;
        }
    }
    //每日购买体力的记录
    public EveryDayResetData buyEnergyCountData {
        get {
            return _buyEnergyCountData;
        }
    }

    //每日挑战塔的记录
    public EveryDayResetData towerFightCountData {
        get {
            return _towerFightCountData;
        }
    }

    public TreasureData treasureData {
        get {
            // Created on first access, so its saved awards are read from storage only when
            // treasure data is first needed.
            if (_treasureData == null) {
                _treasureData = new TreasureData();
            }
            return _treasureData;
        }
    }

    public bool isTutorial() {
        // Tutorial stays on while the target level is below 6 unless cancelled; for example, level
        // 5 with no cancel gives true and level 6 gives false.
        if (Manager.TargetLevel < 6 && !SlashTools.cancelTutorial) return true;
        return false;
    }
}
