// Plain stand-in for the game's own server client (HttpData): the server is local and in
// memory. It keeps the player's name and the last reported rank power; no network address is
// called. Without a connection (Application.internetReachability) it raises the no-network
// dialog, as the client does, and sends nothing.
using UnityEngine;

public class HttpData {
    public static HttpData instance = new HttpData();

    public string playerName;
    public int rankPower;

    /// <summary>
    /// The server takes the new name and answers through callBack with a finished request.
    /// </summary>
    public void changeNewName(string name, System.Action<WWW> callBack) {
        if (!isOnline()) {
            return;
        }
        playerName = name;
        callBack(new WWW());
    }

    /// <summary>
    /// Reports the team's combat power to the ranking.
    /// </summary>
    public void startReportRankPower() {
        if (!isOnline()) {
            return;
        }
        rankPower = CombatPowerManager.GetCombatPower();
    }

    private bool isOnline() {
        if (Application.internetReachability == NetworkReachability.NotReachable) {
            NetLoadingView.showNetLoading(false, true);
            return false;
        }
        return true;
    }
}
