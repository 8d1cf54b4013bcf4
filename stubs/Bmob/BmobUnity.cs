// Plain stand-in for the Bmob Unity SDK client (cn.bmob.api.BmobUnity): the time server is this
// machine's clock; no network address is called.
using System;
using cn.bmob.exception;
using cn.bmob.io;
using cn.bmob.response;

namespace cn.bmob.api {
    public delegate void BmobCallback<T>(T response, BmobException exception);

    public class BmobUnity {
        /// <summary>
        /// Answers at once with the current Unix time in seconds.
        /// </summary>
        public void Timestamp(BmobCallback<TimeStampCallbackData> callback) {
            TimeStampCallbackData data = new TimeStampCallbackData();
            data.timestamp = new BmobInt((int)DateTimeOffset.UtcNow.ToUnixTimeSeconds());
            callback(data, null);
        }
    }
}
