// Stand-in for the ad service and the analytics service. Connection and ad readiness are two
// switches, on unless the host turns them off; a shown video calls back as a watched one does.
// Analytics events are written to the log.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdsManager
{
    public static bool InternetOn = true;
    public static bool AdsOn = true;

    public static AdsManager Instance { get; } = new AdsManager();

    public static bool IsInternetConection() { return InternetOn; }

    public static bool IsReadyRewardedVideoStatic(string placement) { return InternetOn && AdsOn; }

    public void ShowRewardedVideo(Action onWatched, string placement)
    {
        Debug.Log("Ads: rewarded video " + placement + " watched");
        onWatched();
    }
}

public static class MediatorUnityAnalytics
{
    public static void SendEvent(string eventName, Dictionary<string, object> parameters)
    {
        Debug.Log("Analytics: " + eventName);
    }
}

namespace PrilaVo
{
    public class AdvertisingManager
    {
        public static class UnityPlacementIDs
        {
            public const string doubleBonus = "doubleBonus";
            public const string getMaxReward = "getMaxReward";
            public const string getItemMarket = "getItemMarket";
            public const string againStory = "againStory";
        }
    }
}
