/*
 * Decides when the clash battle feature runs: any response that shows both a monster icon and a
 * hero icon, or any of three clash free spin boundaries. The first boundary is the response after
 * free spins ended, when the previous response was in clash mode. The second is a response whose
 * next spin is the first clash free spin. The third is a start-game response with no previous
 * response whose next spin is a free spin in clash mode.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Clash.ClashBattle
{
    public class ClashBattleFeatureDetector : FeatureDetectorBase
    {
        private readonly int _clashFeatureFreeSpinId;
        private readonly int[] _monstersIcons;
        private readonly int[] _heroIcon;

        public ClashBattleFeatureDetector(ClashFeatureContext clashFeatureContext)
        {
            _clashFeatureFreeSpinId = clashFeatureContext.clashFeatureFreeSpinId;
            _monstersIcons = clashFeatureContext.monstersIcons;
            _heroIcon = clashFeatureContext.heroIcon;
        }

        protected override bool CustomDetect(IResponseFeatureContext featureContext)
        {
            var currentResponse = featureContext.CurrentResponse;
            var hasLastSpinClashResult = currentResponse.Spin.WasFreeSpinsLastRound &&
                                         ClashFeatureHelper.IsClashFeature(featureContext.PreviousResponse, _clashFeatureFreeSpinId);
            
            var hasFirstSpinClashResult = currentResponse.Spin.NextSpinWillBeFirstFreeSpin &&
                                          ClashFeatureHelper.IsClashFeature(currentResponse, _clashFeatureFreeSpinId);

            // The null check limits this case to a response with no predecessor.
            var hasBonusGameSpinClashResult = featureContext.PreviousResponse == null && 
                                              currentResponse.Spin.IsStartGame &&
                                              currentResponse.Spin.NextSpinWillBeFreeSpin &&
                                              ClashFeatureHelper.IsClashFeature(currentResponse, _clashFeatureFreeSpinId);
            
            return ClashFeatureHelper.HasClashIcons(currentResponse, _monstersIcons, _heroIcon) || 
                   hasLastSpinClashResult ||
                   hasFirstSpinClashResult ||
                   hasBonusGameSpinClashResult;
        }
    }
}
