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

	/// <summary>
	/// Stand-in only: what both kinds of ad share. Show logs and closes a loaded ad.
	/// </summary>
	public abstract class StandInAd
	{
		protected readonly string adUnitId;
		private bool loaded;

		protected StandInAd(string adUnitId)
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
			Shown();
		}

		protected abstract void Shown();
	}

	public class InterstitialAd : StandInAd
	{
		public InterstitialAd(string adUnitId) : base(adUnitId)
		{
		}

		protected override void Shown()
		{
			Debug.Log($"Ad: interstitial {adUnitId} shown and closed");
		}
	}

	public class RewardedAd : StandInAd
	{
		public event EventHandler<Reward> OnUserEarnedReward;
		public event EventHandler<EventArgs> OnAdClosed;

		public RewardedAd(string adUnitId) : base(adUnitId)
		{
		}

		protected override void Shown()
		{
			var reward = new Reward();
			Debug.Log($"Ad: rewarded {adUnitId} shown, reward {reward.Amount} {reward.Type}, closed");
			OnUserEarnedReward?.Invoke(this, reward);
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}
}
