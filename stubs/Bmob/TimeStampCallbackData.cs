// Plain stand-in for the Bmob Unity SDK (cn.bmob.response): the answer to a timestamp request;
// timestamp is the server time in Unix seconds.
using cn.bmob.io;

namespace cn.bmob.response {
    public class TimeStampCallbackData {
        public BmobInt timestamp;
    }
}
