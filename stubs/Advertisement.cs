// Stand-in for the ad network's Advertisement class: no ads are fetched; it has an ad ready for the
// "rewardedVideo" and "video" units.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool IsReady(string placementId)
        {
            bool ready = placementId == "rewardedVideo" || placementId == "video";
            Console.WriteLine("Ads: " + placementId + (ready ? " is ready" : " is not ready"));
            return ready;
        }
    }
}
