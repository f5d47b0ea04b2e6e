// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api; the ad service is not on this machine),
// beside the plugin's own enum file in src/: an ad loads at once; showing one logs a line and closes it;
// a rewarded ad reports its reward before it closes.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class Reward : EventArgs
	{
		public string Type = "reward";
		public double Amount = 1;
	}

	public class InterstitialAd
	{
		private readonly string adUnitId;
		private bool loaded;

		public event EventHandler<EventArgs> OnAdClosed;

		public InterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			loaded = true;
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			if (!loaded)
				return;
			loaded = false;
			Debug.Log($"Ad: interstitial {adUnitId} shown and closed");
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}

	public class RewardedAd
	{
		private readonly string adUnitId;
		private bool loaded;

		public event EventHandler<Reward> OnUserEarnedReward;
		public event EventHandler<EventArgs> OnAdClosed;

		public RewardedAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			loaded = true;
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			if (!loaded)
				return;
			loaded = false;
			var reward = new Reward();
			Debug.Log($"Ad: rewarded {adUnitId} shown, reward {reward.Amount} {reward.Type}, closed");
			OnUserEarnedReward?.Invoke(this, reward);
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}
}
