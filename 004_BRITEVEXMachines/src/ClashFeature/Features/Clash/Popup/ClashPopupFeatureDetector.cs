/*
 * Detects when to show the clash start popup. The response must not be the start-game response,
 * must run in the configured clash free spin mode, and its next spin must be the first free spin,
 * all three at once.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Clash.Popup
{
    internal class ClashPopupFeatureDetector : FeatureDetectorBase
    {
        private readonly int _clashFeatureFreeSpinId;

        public ClashPopupFeatureDetector(int clashFeatureFreeSpinId)
        {
            _clashFeatureFreeSpinId = clashFeatureFreeSpinId;
        }

        protected override bool CustomDetect(IResponseFeatureContext featureContext)
        {
            var currentResponse = featureContext.CurrentResponse;
            return !currentResponse.Spin.IsStartGame && 
                   ClashFeatureHelper.IsClashFeature(currentResponse, _clashFeatureFreeSpinId) && 
                   currentResponse.Spin.NextSpinWillBeFirstFreeSpin;
        }
    }
}
