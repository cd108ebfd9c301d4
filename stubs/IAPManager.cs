// Stand-in for the in-app store: it answers unpaid, so the purchase fails and PlayerPrefs "NoAds" is
// left as it is.
using System;

public class IAPManager
{
    public static readonly IAPManager Instance = new IAPManager();

    public void BuyProduct01()
    {
        Console.WriteLine("Store: remove ads not paid; purchase failed");
    }
}
