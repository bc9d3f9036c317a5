// Stand-in for the Google Mobile Ads SDK: an interstitial ad loads at once, with no network, and showing it prints a line.
namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() => new AdRequest();
		}
	}

	public class InterstitialAd
	{
		string adUnitId;
		bool loaded;

		public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;

		public void LoadAd(AdRequest request) => loaded = true;

		public bool IsLoaded() => loaded;

		public void Show() => Console.WriteLine("Interstitial ad shows: " + adUnitId);
	}
}
