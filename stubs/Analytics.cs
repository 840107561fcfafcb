// Stand-ins for the analytics SDKs (Umeng and GameAnalytics), which are services not rebuilt here:
// each call prints its event.
using System;

namespace Umeng
{
    public static class Analytics
    {
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId) => Console.WriteLine("[umeng] start " + channelId);
        public static void SetLogEnabled(bool value) { }
    }

    public static class GA
    {
        public static void FinishLevel(string level) => Console.WriteLine("[umeng] finish " + level);
        public static void FailLevel(string level) => Console.WriteLine("[umeng] fail " + level);
    }
}

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static void Initialize() => Console.WriteLine("[gameanalytics] initialize");
        public static void NewDesignEvent(string eventName) => Console.WriteLine("[gameanalytics] design " + eventName);
    }
}
