// Plain stand-in for the ad service: nothing is fetched. A loaded ad can be shown once, and
// showing it prints that it was shown. A destroyed ad is no longer loaded.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build () { return new AdRequest (); }
		}
	}

	public class InterstitialAd
	{
		private string adUnitId;
		private bool loaded;

		public InterstitialAd (string adUnitId) { this.adUnitId = adUnitId; }

		public void LoadAd (AdRequest request) { loaded = true; }

		public bool IsLoaded () { return loaded; }

		public void Show ()
		{
			if (!loaded)
				return;
			loaded = false;
			Console.WriteLine ("Interstitial shown: " + adUnitId);
		}

		public void Destroy () { loaded = false; }
	}
}
