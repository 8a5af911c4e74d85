/*
 * Event-only contract for rewarded video: opened, closed, show failed with a string, and
 * availability changes.
 */
using System;

namespace BRITEVEX.OctopusAds.Service
{
    public interface IOctopusAdsStateNotifier
    {
        event Action RewardedVideoAdClosed;
        event Action<string> RewardedVideoAdShowFailed;
        event Action RewardedVideoAdOpened;
        event Action<bool> RewardedVideoAvailabilityChanged;
    }
}
