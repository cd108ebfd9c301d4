// Stand-in for the banner ad service: no banner is fetched or drawn; each call prints what it does.
using System;

public class Admob
{
    public static readonly Admob Instance = new Admob();

    public void ShowBannerAd()
    {
        Console.WriteLine("Admob: banner shown");
    }

    public void LoadAd()
    {
        Console.WriteLine("Admob: banner loaded");
    }

    public void HideBannerAd()
    {
        Console.WriteLine("Admob: banner hidden");
    }
}
