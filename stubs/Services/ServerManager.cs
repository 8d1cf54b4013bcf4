// Plain stand-in for the game's holder of the Bmob client (ServerManager): one local client
// (stubs/Bmob) that answers with this machine's clock.
using cn.bmob.api;

public static class ServerManager {
    public static BmobUnity bmobUnity = new BmobUnity();
}
