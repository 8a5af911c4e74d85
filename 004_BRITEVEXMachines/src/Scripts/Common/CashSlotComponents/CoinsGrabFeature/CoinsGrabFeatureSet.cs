/*
 * Wires the coins-grab feature together. The data builder gets the fast-cash jackpot icon map, and
 * detection fires when either the base-game or the end-of-respin detector returns true. The
 * resource monitor watches the coin-grab finish popup scene, and the action source receives the
 * delayed-jackpot flag given at construction.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Detectors;
using BRITEVEX.Machines.Slots.Games.Common.Features.Detectors.Respin.Implementations;
using BRITEVEX.Machines.Slots.Games.Common.Features.ResourceMonitors;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.CoinsGrabFeature
{
    public class CoinsGrabFeatureSet : FeatureSetBase
    {
        private readonly bool _isJackpotDelayed;

        /// <summary>
        /// Internal, so only this assembly creates the set; the flag defaults to false and is used
        /// only by the action source.
        /// </summary>
        internal CoinsGrabFeatureSet(bool isJackpotDelayed = false)
        {
            _isJackpotDelayed = isJackpotDelayed;
        }

        public override string Id { get; } = "CoinsGrabFeature";

        protected override FeatureDataBuilderBase CreateFeatureDataBuilder()
        {
            return new CoinsGrabFeatureDataBuilder(CashSlotConstants.IconIndexFastCashJackpots);
        }

        protected override FeatureDetectorBase CreateFeatureDetector()
        {
            return new CompositeFeatureDetector(new CoinsGrabBaseGameFeatureDetector(),
                                                new CoinsGrabEndRespinFeatureDetector(new FeatureRespinDetectorCommandFactory()),
                                                ConditionMode.AnyReturnsTrue);
        }

        protected override FeatureResourceMonitorBase CreateFeatureResourceMonitor()
        {
            return new SimpleResourceMonitor("slot/popups/coinGrabFinish/scene.object");
        }

        protected override FeatureActionSourceBase CreateFeatureActionSource()
        {
            return new CoinsGrabFeatureActionSource(_isJackpotDelayed);
        }
    }
}
