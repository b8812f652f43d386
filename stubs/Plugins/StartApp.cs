// Stand-in for the StartApp ad plug-in: a load reports a received ad; a show reports the ad displayed, then hidden.
using UnityEngine;

namespace StartApp
{
    public static class StartAppWrapper
    {
        public interface AdEventListener
        {
            void onReceiveAd();
            void onFailedToReceiveAd();
        }

        public interface AdDisplayListener
        {
            void adHidden();
            void adDisplayed();
            void adClicked();
        }

        public enum AdMode { FULLPAGE }

        public static void init() => Debug.Log("StartAppWrapper.init");

        public static void loadAd(AdMode mode, AdEventListener listener) => listener?.onReceiveAd();

        public static void showAd(AdDisplayListener listener)
        {
            listener.adDisplayed();
            listener.adHidden();
        }
    }
}
