using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Keeps the interstitial ad; the first instance is served to other scripts as demo2.Instance.
/// </summary>
public class demo2 : MonoBehaviour
{
    public string adUnitId;

    private InterstitialAd interstitial;

    private static demo2 instance;

    public static demo2 Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        RequestInterstitial();
    }

    public void interstitialDestroyAndRequest()
    {
        interstitial.Destroy();
        RequestInterstitial();
    }

    public void ShowInterstitialNow()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }

    private void RequestInterstitial()
    {
        interstitial = new InterstitialAd(adUnitId);
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }
}
