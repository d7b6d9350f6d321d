// Stand-in for the Google Mobile Ads plugin's API: no network. A load succeeds at once, a banner
// shown or hidden and an interstitial shown print a line, and a shown interstitial is used up.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);
        readonly int width, height;

        public AdSize(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public override string ToString() => width + "x" + height;
    }

    public class BannerView
    {
        readonly AdSize size;
        readonly AdPosition position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            size = adSize;
            this.position = position;
        }

        /// <summary>Succeeds at once.</summary>
        public void LoadAd(AdRequest request) { }

        public void Show() => Console.WriteLine("ad: banner " + size + " shown at " + position);

        public void Hide() => Console.WriteLine("ad: banner " + size + " hidden");
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request) => loaded = true;

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Console.WriteLine("ad: interstitial " + adUnitId + " shown");
        }
    }
}
