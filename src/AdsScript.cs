/*
 * Holds two bottom banners and two interstitial ads in one persistent instance reached through
 * Instance, and drives them only while DataHelperScript.Ads is 1. Start creates every ad object
 * but loads them only when ads are on. It then leaves the smaller custom banner hidden and the
 * standard banner shown. ShowInterstitial shows whichever interstitial has loaded, trying the
 * first one first. RemoveBanner1 and RemoveBanner2 swap which banner is visible.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdsScript : MonoBehaviour {

    public BannerView bannerView1;
    public BannerView bannerView2;
    public InterstitialAd interstitial;
    public InterstitialAd interstitial2;
    public static AdsScript Instance { get; set; }
    AdRequest request;
    AdRequest request1;
    AdRequest request2;
    public string bannerId="YOUR_BANNER_AD_UNIT_ID";
    public string interstitialId="YOUR_INTERSTITIAL_AD_UNIT_ID";
    public string interstitialId2= "YOUR_SECOND_INTERSTITIAL_AD_UNIT_ID";

    /// <summary>
    /// Custom 275 by 50 size used by bannerView2; bannerView1 uses the standard banner size.
    /// </summary>
    AdSize adSize = new AdSize(275, 50);
    private void Start()
    {
        Instance = this;
        DontDestroyOnLoad(this);
        request = new AdRequest.Builder().Build();
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        interstitial = new InterstitialAd(interstitialId);
        interstitial2 = new InterstitialAd(interstitialId2);
        bannerView1 = new BannerView(bannerId, AdSize.Banner, AdPosition.Bottom);
        bannerView2= new BannerView(bannerId, adSize, AdPosition.Bottom);
        if (DataHelperScript.Ads == 1)
        {
            request1 = new AdRequest.Builder().Build();
            request2 = new AdRequest.Builder().Build();
            interstitial.LoadAd(request1);
            interstitial2.LoadAd(request2);
            // Both banners share one request object, while each interstitial gets its own.
            bannerView1.LoadAd(request);
            bannerView2.LoadAd(request);
            bannerView2.Hide();
            bannerView1.Show();
        }

    }

    public void ShowInterstitial()
    {
        // Show the ad, if it is ready.
        if (interstitial.IsLoaded() && DataHelperScript.Ads==1)
        {
            interstitial.Show();
            // A shown interstitial is not reused: a new one is built and loaded so a later call
            // can find it ready. If neither is loaded, the call does nothing.
            interstitial = new InterstitialAd(interstitialId);
            request1 = new AdRequest.Builder().Build();
            interstitial.LoadAd(request1);
        }
        else if (interstitial2.IsLoaded() && DataHelperScript.Ads == 1)
        {
            interstitial2.Show();
            interstitial2 = new InterstitialAd(interstitialId2);
            request2 = new AdRequest.Builder().Build();
            interstitial2.LoadAd(request2);
        }
    }

    public void RemoveBanner1()
    {
        if (DataHelperScript.Ads == 1)
        {
            bannerView1.Hide();
            bannerView2.Show();
        }
    }
    public void RemoveBanner2()
    {
        if(DataHelperScript.Ads == 1)
        {
            bannerView2.Hide();
            bannerView1.Show();
        }
    }


}
