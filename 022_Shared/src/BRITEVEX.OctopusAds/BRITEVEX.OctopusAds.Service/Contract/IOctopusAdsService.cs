/*
 * Rewarded-video ad service contract. Initialize takes segment user data, availability is checked
 * per placement name, and ShowVideo sends string server parameters and completes with a bool; it
 * also has consent updates and a test hook.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BRITEVEX.OctopusAds.Service
{
    public interface IOctopusAdsService
    {
        void Initialize(OctopusAdsUserData segmentUserData);

        bool IsInitialized { get; }

        event Action<bool> RewardedVideoAvailabilityChanged;

        bool IsVideoAvailable(string placement);

        Task<bool> ShowVideo(string placement, Dictionary<string, string> serverParameters);

        void TestAllAdNetworks();

        void UpdateConsent(bool isEnabled);
    }
}
