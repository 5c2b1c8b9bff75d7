using System;
using Ads;
using ClientCore;
using UnityEngine;

public enum RewardVideoType
{
    DoubleReward = 3,
}

/// <summary>Where a rewarded video is offered; the name is the placement asked of the network.</summary>
public enum RewardVideoSource
{
    GiftBox,
    LuckyGuy,
    Victory,
}

/// <summary>What a shown ad reports back.</summary>
public class AdShowCallback
{
    /// <summary>Called with the ad's id when a rewarded video was watched to the end.</summary>
    public Action<string> onRewardSuccess;
}

/// <summary>
/// The game's ads by Ad.tab id: it asks the ad network for rewarded videos and interstitials, and
/// counts the videos watched each day against the row's maxCount.
/// </summary>
public class AdManager : TSingleton<AdManager>
{
    public void Init()
    {
        Debug.Log("[AdManager] init");
    }

    public void LoadAd(int adId)
    {
        AdNetwork.RequestVideo(adId.ToString());
    }

    public void LoadInterstitial(int adId)
    {
        AdNetwork.RequestInterstitial(adId.ToString());
    }

    public bool HasVideo(string source)
    {
        return AdNetwork.IsVideoReady(source);
    }

    private static string CountKey(int adId)
    {
        return "AdCount_" + TSingleton<SystemTime>.Singleton.Day + "_" + adId;
    }

    /// <summary>Whether ad adId may still be watched today.</summary>
    public bool IsEnoughCount(int adId)
    {
        TableAd row = TSingleton<TableDB>.Singleton.AdTable[adId];
        return row != null && PlayerPrefs.GetInt(CountKey(adId), 0) < row.maxCount;
    }

    /// <summary>Shows rewarded video adId; a video watched to the end counts and calls onRewardSuccess.</summary>
    public void ShowAd(int adId, AdShowCallback callback)
    {
        AdNetwork.ShowVideo(adId.ToString(), watched =>
        {
            if (!watched)
                return;
            PlayerPrefs.SetInt(CountKey(adId), PlayerPrefs.GetInt(CountKey(adId), 0) + 1);
            if (callback != null && callback.onRewardSuccess != null)
                callback.onRewardSuccess(adId.ToString());
        });
    }

    public void ShowInterstitial(int adId, AdShowCallback callback)
    {
        AdNetwork.ShowInterstitial(adId.ToString(), () => { });
    }
}
