// Stand-in for the Appodeal ad SDK, not the SDK: no ad network is reached; ads "load" at once while the
// host is online, and showing one calls the listener as a viewer would.
using System.Collections;
using System.Collections.Generic;
using AppodealAds.Unity.Common;
using UnityEngine;

namespace AppodealAds.Unity.Common
{
    public interface INonSkippableVideoAdListener
    {
        void onNonSkippableVideoLoaded();
        void onNonSkippableVideoFailedToLoad();
        void onNonSkippableVideoShown();
        void onNonSkippableVideoFinished();
        void onNonSkippableVideoClosed(bool finished);
    }
}

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        public const int INTERSTITIAL = 1;
        public const int NON_SKIPPABLE_VIDEO = 2;

        /// <summary>
        /// The ad types loaded now; the host may clear them.
        /// </summary>
        public static int loaded;
        /// <summary>
        /// Set by the host: the viewer closes each video before its end.
        /// </summary>
        public static bool closesEarly;
        /// <summary>
        /// How long each video plays, in real time.
        /// </summary>
        public const float videoSeconds = 0.1f;
        public static bool locationPermissionCheckDisabled;
        public static bool videosMutedIfCallsMuted;
        public static readonly HashSet<string> disabledNetworks = new HashSet<string>();
        static INonSkippableVideoAdListener listener;

        public static void disableLocationPermissionCheck() => locationPermissionCheckDisabled = true;
        public static void muteVideosIfCallsMuted(bool value) => videosMutedIfCallsMuted = value;
        public static void disableNetwork(string network) => disabledNetworks.Add(network);
        public static void setNonSkippableVideoCallbacks(INonSkippableVideoAdListener videoListener) => listener = videoListener;
        public static bool isLoaded(int adTypes) => (loaded & adTypes) != 0;

        public static void initialize(string appKey, int adTypes)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                return;
            }
            loaded |= adTypes;
            if ((adTypes & NON_SKIPPABLE_VIDEO) != 0)
            {
                listener?.onNonSkippableVideoLoaded();
            }
        }

        /// <summary>
        /// A loaded ad is used up; a video starts at once and plays on its listener's object, to the end
        /// unless the host set closesEarly.
        /// </summary>
        public static bool show(int adTypes)
        {
            if (!isLoaded(adTypes))
            {
                return false;
            }
            loaded &= ~adTypes;
            if (adTypes == NON_SKIPPABLE_VIDEO && listener != null)
            {
                listener.onNonSkippableVideoShown();
                ((MonoBehaviour)listener).StartCoroutine(Play(listener, !closesEarly));
            }
            return true;
        }

        static IEnumerator Play(INonSkippableVideoAdListener viewer, bool toTheEnd)
        {
            yield return new WaitForSecondsRealtime(videoSeconds);
            if (toTheEnd)
            {
                viewer.onNonSkippableVideoFinished();
            }
            viewer.onNonSkippableVideoClosed(toTheEnd);
        }
    }
}
