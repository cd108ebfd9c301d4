// Stand-in for the ad manager: no ad is shown; each ad plays to its end at once, and a help ad
// grants its reward.
using System;

public class AdManager
{
    public static readonly AdManager Instance = new AdManager();

    public void ShowRewardedAd()
    {
        Console.WriteLine("Ads: rewarded ad finished; the game continues");
    }

    public void ShowVideoAd()
    {
        Console.WriteLine("Ads: video ad finished; the game continues");
    }

    public void ShowRewardedAdHelp()
    {
        Console.WriteLine("Ads: rewarded ad finished; help is free for this game");
        GameController.HelpEnabledForGame = true;
    }

    public void ShowVideoAdHelp()
    {
        Console.WriteLine("Ads: video ad finished; help is free for this game");
        GameController.HelpEnabledForGame = true;
    }
}
