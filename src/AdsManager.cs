/*
 * Wraps an ad SDK's rewarded video at the default location: Init asks for a video to be cached
 * once per process, IsAdsReady reports whether one is cached, and PlayVideo shows it only when one
 * is cached and otherwise does nothing.
 */
using UnityEngine;

public class AdsManager : MonoBehaviour {
    private static bool isInit = false;

	// Use this for initialization
	public static void Init ()
    {
        if (!isInit)
        {
            ChartboostSDK.Chartboost.cacheRewardedVideo(ChartboostSDK.CBLocation.Default);
            isInit = true;
        }
    }

    public static bool IsAdsReady()
    {
        bool ret = false;
        if (ChartboostSDK.Chartboost.hasRewardedVideo(ChartboostSDK.CBLocation.Default))
        {
            ret = true;
        }
        return ret;
    }

    public static void PlayVideo()
    {
        if (ChartboostSDK.Chartboost.hasRewardedVideo(ChartboostSDK.CBLocation.Default))
        {
            ChartboostSDK.Chartboost.showRewardedVideo(ChartboostSDK.CBLocation.Default);
        }
    }
}
