// Stand-in for the Prime31 AdMob plug-in: the ad service can't be had here. A requested interstitial
// is ready at once; shown, it is printed, and the player closes it.
namespace Prime31
{
    public static class AdMob
    {
        static bool interstitialReady;

        public static void requestInterstital(string androidAdUnitId, string iosAdUnitId) => interstitialReady = true;

        public static bool isInterstitalReady() => interstitialReady;

        public static void displayInterstital()
        {
            interstitialReady = false;
            System.Console.WriteLine("AdMob: interstitial shown");
            AdMobAndroidManager.interstitialDismissingScreenEvent?.Invoke();
        }

        public static void hideBanner(bool shouldHide)
        {
            System.Console.WriteLine("AdMob: banner " + (shouldHide ? "hidden" : "shown"));
        }
    }

    public static class AdMobAndroidManager
    {
        public static System.Action interstitialDismissingScreenEvent;
    }
}
