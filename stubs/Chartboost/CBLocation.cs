// Plain stand-in for the Chartboost ads SDK (ChartboostSDK.CBLocation): an ad placement.
namespace ChartboostSDK {
    public class CBLocation {
        public static readonly CBLocation Default = new CBLocation();
    }
}
