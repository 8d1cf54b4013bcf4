/*
 * Shows a tip for two seconds through a static event, so ShowTips can be called without a
 * reference to this component; only enabled instances are subscribed, and with none the call is
 * ignored.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIButtonManagerTips : MonoBehaviour {
    public GameObject group;
    public Text descText;

    private delegate void showTips(string desc);
    private static event showTips _showTips;
    public static void ShowTips(string desc) {
        if (_showTips != null) {
            _showTips(desc);
        }
    }
    void handler_ShowTips(string desc) {
        // Cancelling the pending hide restarts the two-second timer when a new tip arrives while
        // one is shown.
        CancelInvoke("hiddenTips");
        group.SetActive(true);
        descText.text = desc;
        Invoke("hiddenTips",2f);
    }
    void hiddenTips() {
        group.SetActive(false);
    }

    void OnEnable() {
        _showTips += new showTips(handler_ShowTips);
    }
    void OnDisable() {
        _showTips -= new showTips(handler_ShowTips);
    }
}
