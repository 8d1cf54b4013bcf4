// Plain stand-in for the Chartboost ads SDK (ChartboostSDK.Chartboost): no ad network is
// reached, so no rewarded video is ever ready.
namespace ChartboostSDK {
    public static class Chartboost {
        public static void cacheRewardedVideo(CBLocation location) {
            // The request goes nowhere; the cache never fills.
        }

        public static bool hasRewardedVideo(CBLocation location) {
            return false;
        }

        public static void showRewardedVideo(CBLocation location) {
            // Nothing is cached, so there is nothing to show.
        }
    }
}
