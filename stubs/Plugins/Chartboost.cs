// Stand-in for the Prime31 Chartboost plug-in: the ad service can't be had here. An ad is cached at
// once, and showing it prints it and uses it up.
using System.Collections.Generic;

namespace Prime31
{
    public static class Chartboost
    {
        static readonly HashSet<string> interstitials = new HashSet<string>();
        static readonly HashSet<string> moreApps = new HashSet<string>();

        public static void init(string appId, string appSignature, string iosAppId, string iosAppSignature, bool shouldRequestInterstitialsInFirstSession) { }

        public static void cacheInterstitial(string location) => interstitials.Add(location);

        public static bool hasCachedInterstitial(string location) => interstitials.Contains(location);

        public static void showInterstitial(string location)
        {
            interstitials.Remove(location);
            System.Console.WriteLine("Chartboost: interstitial shown (" + location + ")");
        }

        public static void cacheMoreApps(string location) => moreApps.Add(location);

        public static bool hasCachedMoreApps(string location) => moreApps.Contains(location);

        public static void showMoreApps(string location)
        {
            moreApps.Remove(location);
            System.Console.WriteLine("Chartboost: more apps shown (" + location + ")");
        }
    }

    public static class ChartboostAndroid
    {
        public static void setImpressionsUseActivities(bool impressionsUseActivities) { }
    }
}
