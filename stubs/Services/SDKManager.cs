// Plain stand-in for the payment SDK wrapper (SDKManager): no store is reached, so a purchase is
// never paid here; it stays pending and its completion callback is not called. Only a test can
// complete it (CompletePendingPurchaseForTest).
using System.Collections.Generic;

public class SDKManager {
    public delegate void PayCallBack(string payId, PayStatus status, object data);

    private static SDKManager _instance;

    private string _pendingPayId;
    private PayCallBack _pendingCallBack;
    private object _pendingData;

    public static SDKManager getInstance() {
        if (_instance == null) {
            _instance = new SDKManager();
        }
        return _instance;
    }

    /// <summary>
    /// Opens a purchase of payId. It waits unpaid; a newer purchase replaces it.
    /// </summary>
    public void pay(string payId, PayCallBack callBack, Dictionary<string, object> data = null) {
        _pendingPayId = payId;
        _pendingCallBack = callBack;
        _pendingData = data;
    }

    /// <summary>
    /// Test hook: the pending purchase is paid, so its callback runs once with Successful and the
    /// data given to pay. Returns false when no purchase is pending.
    /// </summary>
    public static bool CompletePendingPurchaseForTest() {
        SDKManager sdk = getInstance();
        PayCallBack callBack = sdk._pendingCallBack;
        if (callBack == null) {
            return false;
        }
        string payId = sdk._pendingPayId;
        object data = sdk._pendingData;
        sdk._pendingPayId = null;
        sdk._pendingCallBack = null;
        sdk._pendingData = null;
        callBack(payId, PayStatus.Successful, data);
        return true;
    }
}
