// Stand-in for the game's ad service: it prints each ad that main_menu requests and shows none.
using System;

public class AdsManager
{
    public static readonly AdsManager Instance = new AdsManager();

    public void ShowBanner() => Console.WriteLine("ad requested: banner");
    public void showNativeAds() => Console.WriteLine("ad requested: native");
    public void QuitApplovinHeyzappUnity() => Console.WriteLine("ad requested: quit");
    public void ShowInterstitial() => Console.WriteLine("ad requested: interstitial");
}
