/*
 * Tracks the offset between the local and server clocks so getTime can report server time once a
 * server reading has arrived, and falls back to local time otherwise. setServerTime records the
 * result of a request; networkCheck runs one of two callbacks based on that state and shows a
 * network tip when no server time is known.
 */
using UnityEngine;
using System;

public class ServerTimeData {
    private bool _isGetTiming = false;
    private bool _isGetSeverTime = false;
    private int _timeDifference = -1;//时间差

    public ServerTimeData() {

    }
    public bool isGetTiming {
        get {
            return _isGetTiming;
        }
        set {
            _isGetTiming = value;
            // Starting a new request clears the known-server-time flag, so getTime falls back to
            // local time until setServerTime reports success.
            if (value) {
                _isGetSeverTime = false;
            }
        }
    }

    public void setServerTime(ServerTimeStatus status, DateTime dateTime) {
        isGetTiming = false;
        if (status == ServerTimeStatus.SUCCESS) {
            DateTime localDateTime = DateTime.Now;
            // The offset in seconds is local minus server; for example, local 1000 and server 940
            // give 60, and a later local time of 1100 reads as 1040.
            _timeDifference = UnixTime.ConvertDateTimeInt(localDateTime) - UnixTime.ConvertDateTimeInt(dateTime);
            _isGetSeverTime = true;
        }
        else {
            _isGetSeverTime = false;
        }
    }

    public DateTime getTime() {
        if (_isGetSeverTime) {
            int serverTimeStamp = UnixTime.getNowTimeInt() - _timeDifference;
            return UnixTime.ConvertIntDateTime(serverTimeStamp);
        }
        return DateTime.Now;
    }
    public int getTimeStamp() {
        return UnixTime.ConvertDateTimeInt(getTime());
    }

    public bool isCheckCanGetSeverTime() {
        return isGetSeverTime;
    }

    public bool isGetSeverTime {
        get {
            return _isGetSeverTime;
        }
    }

    public void networkCheck(Action hasNetworkCall = null, Action noNetworkCall = null) {
        if (isGetSeverTime) {
            if(hasNetworkCall != null) {
                hasNetworkCall();
            } 
        } else {
            SmallTipsManager.OnShowSmallTip(SmallTipType.RequireNetWork);
            if(noNetworkCall != null) {
                noNetworkCall();
            }
        }
    } 
}
