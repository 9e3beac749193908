// Stand-in for the ad service (ShopOL.AdManager): shows no ads; each call prints what it would show or hide.
using System;

namespace ShopOL
{
    public class AdManager
    {
        public static AdManager Instance { get; } = new AdManager();

        public bool CanShowPause()
        {
            Console.WriteLine("AdManager CanShowPause true");
            return true;
        }

        public void ShowBannerAd() { Console.WriteLine("AdManager ShowBannerAd"); }

        public void HideBannerAd() { Console.WriteLine("AdManager HideBannerAd"); }

        public void ShowInterstitialAd() { Console.WriteLine("AdManager ShowInterstitialAd"); }

        public void ShowClueAd() { Console.WriteLine("AdManager ShowClueAd"); }

        public void HideClueAd() { Console.WriteLine("AdManager HideClueAd"); }
    }
}
