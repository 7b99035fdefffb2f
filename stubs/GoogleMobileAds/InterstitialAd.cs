// Stands in for the ad SDK (GoogleMobileAds.Api): only the members that demo2 calls. No ad is
// fetched: LoadAd marks the ad loaded, and Show writes a line to standard output in place of the
// full-screen ad.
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

    public class InterstitialAd
    {
        private readonly string adUnitId;
        private bool loaded;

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
            System.Console.WriteLine("(interstitial ad " + adUnitId + ")");
        }

        public void Destroy()
        {
            loaded = false;
        }
    }
}
