// Stand-in for the Heyzap ad network plug-in: Fetch makes one ad available and reports "available"; Show of an available ad
// reports "show", then "hide", and uses it up; Show with none reports "failed".
using UnityEngine;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public static void Start(string publisherId, int options) => Debug.Log("HeyzapAds.Start " + publisherId + " " + options);
    }

    public static class HZInterstitialAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        static AdDisplayListener listener;
        public static bool available;

        public static void SetDisplayListener(AdDisplayListener displayListener) => listener = displayListener;

        public static void Fetch()
        {
            available = true;
            Report("available");
        }

        public static bool IsAvailable() => available;

        public static void Show()
        {
            if (!available)
            {
                Report("failed");
                return;
            }
            available = false;
            Report("show");
            Report("hide");
        }

        static void Report(string adState) => listener?.Invoke(adState, "default");
    }

    public static class HZIncentivizedAd
    {
        public static bool available;

        public static void Fetch() => available = true;
        public static bool IsAvailable() => available;

        public static void Show()
        {
            Debug.Log("HZIncentivizedAd shown: " + available);
            available = false;
        }
    }
}
