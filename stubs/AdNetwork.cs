// Stand-in for the ad network. A rewarded video is ready unless the setting ADS_OFFLINE is 1 or a
// test's own call clears RewardedVideoReady; showing one reports it watched.
using System;

namespace Ads
{
    public static class AdNetwork
    {
        public static bool RewardedVideoReady = Environment.GetEnvironmentVariable("ADS_OFFLINE") != "1";

        public static void ShowRewardedVideo(Action onWatched)
        {
            Console.WriteLine("Ad network: rewarded video shown and watched");
            onWatched();
        }
    }
}
