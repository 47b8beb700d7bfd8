// Stand-in for the AdMob plugin (an ad service, not rebuilt here): a banner that remembers whether it is
// shown and logs each call.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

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

	public class BannerView
	{
		private readonly AdPosition position;
		public bool shown { get; private set; }

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			this.position = position;
			Debug.Log("Banner " + adUnitId + " created at " + position);
		}

		public void LoadAd(AdRequest request)
		{
			Debug.Log("Banner loaded");
		}

		public void Show()
		{
			shown = true;
			Debug.Log("Banner shown at " + position);
		}

		public void Hide()
		{
			shown = false;
			Debug.Log("Banner hidden");
		}
	}
}
