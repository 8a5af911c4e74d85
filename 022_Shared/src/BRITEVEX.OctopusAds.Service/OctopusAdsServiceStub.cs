/*
 * Implements the ad service as a no-op. It never reports itself initialized or a video available,
 * and each show completes at once with false. Its availability event holds an empty handler and is
 * never raised.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BRITEVEX.OctopusAds.Service
{
    public class OctopusAdsServiceStub : IOctopusAdsService
    {
        public void Initialize(OctopusAdsUserData segmentUserData)
        {
        }

        public bool IsInitialized => false;

        public bool IsVideoAvailable(string placement)
        {
            return false;
        }

        public Task<bool> ShowVideo(string placement, Dictionary<string, string> serverParameters)
        {
            return Task.FromResult(false);
        }

        public void TestAllAdNetworks()
        {
        }

        public void UpdateConsent(bool isEnabled)
        {
        }

        public event Action<bool> RewardedVideoAvailabilityChanged = a => { };
    }
}
