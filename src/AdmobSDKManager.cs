using System;
using GoogleMobileAds.Api;
using Pelnelin;
using UnityEngine;

/// <summary>
/// Interstitial and rewarded ads through the Google Mobile Ads SDK. Interstitials are kept at
/// least InterInterval seconds of real time apart, counted from start-up or the last one shown.
/// </summary>
public class AdmobSDKManager : UnitySingleton<AdmobSDKManager>
{
    private const float InterInterval = 30f;
    // Google's sample ad units.
    private const string InterstitialAdUnitId = "ca-app-pub-3940256099942544/1033173712";
    private const string RewardedAdUnitId = "ca-app-pub-3940256099942544/5224354917";
    private const string AdsRemovedKey = "ads_removed";

    /// <summary>
    /// Saved; set once "remove_ads" is bought.
    /// </summary>
    public static bool AdsRemoved
    {
        get => DalDataManager.GetBool(AdsRemovedKey, false);
        set => DalDataManager.SetBool(AdsRemovedKey, value);
    }

    private InterstitialAd interstitial;
    private RewardedAd rewardedAd;
    // 0 is start-up.
    private float lastInterTime;

    /// <summary>
    /// Loads an interstitial (not once ads are removed) and a rewarded ad when none is loaded.
    /// </summary>
    public void CheckAdInventory()
    {
        if (!AdsRemoved && !HasInterstitial())
        {
            interstitial = new InterstitialAd(InterstitialAdUnitId);
            interstitial.LoadAd(new AdRequest.Builder().Build());
        }

        if (!HasRewardedVideo())
        {
            rewardedAd = new RewardedAd(RewardedAdUnitId);
            rewardedAd.LoadAd(new AdRequest.Builder().Build());
        }
    }

    public bool IsInterTimerCompleted()
    {
        return Time.realtimeSinceStartup - lastInterTime >= InterInterval;
    }

    public void ResetInterTimer()
    {
        lastInterTime = Time.realtimeSinceStartup;
    }

    public bool HasInterstitial()
    {
        return interstitial != null && interstitial.IsLoaded();
    }

    public void ShowInterstitial()
    {
        interstitial.Show();
    }

    public bool HasRewardedVideo()
    {
        return rewardedAd != null && rewardedAd.IsLoaded();
    }

    /// <summary>
    /// watched is called when the ad closes: true if the reward was earned before that.
    /// </summary>
    public void ShowRewardedVideo(Action<bool> watched)
    {
        var earned = false;
        rewardedAd.OnUserEarnedReward += (sender, reward) => earned = true;
        rewardedAd.OnAdClosed += (sender, args) => watched(earned);
        rewardedAd.Show();
    }
}
