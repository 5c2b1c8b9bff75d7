// Stand-in for the ad network behind the game's AdManager: there is no ad service here. A
// rewarded video is always filled and reports itself watched when shown, unless a test sets
// HasFill to false; an interstitial shows and closes. Answers arrive during the next frame.
using System;
using UnityEngine;

namespace Ads
{
    public static class AdNetwork
    {
        /// <summary>Whether the network has a video to give (tests set false for no fill).</summary>
        public static bool HasFill = true;

        public static void RequestVideo(string placement)
        {
            Debug.Log("[Ads] request video " + placement);
        }

        public static void RequestInterstitial(string placement)
        {
            Debug.Log("[Ads] request interstitial " + placement);
        }

        public static bool IsVideoReady(string placement)
        {
            return HasFill;
        }

        /// <summary>Shows a rewarded video; the callback gets whether it was watched to the end.</summary>
        public static void ShowVideo(string placement, Action<bool> onFinished)
        {
            bool watched = HasFill;
            Debug.Log("[Ads] video " + placement + (watched ? " watched" : " not filled"));
            Next(() => onFinished(watched));
        }

        public static void ShowInterstitial(string placement, Action onClosed)
        {
            Debug.Log("[Ads] interstitial " + placement + " shown and closed");
            Next(onClosed);
        }

        static void Next(Action action)
        {
            Action once = null;
            once = () => { Host.Tick -= once; action(); };
            Host.Tick += once;
        }
    }
}
