/*
 * Obsolete variant of the coins-grab feature set that plugs in the earlier data builder, with the
 * delayed-jackpot flag fixed at false. Its detector construction matches the current set, and the
 * resource monitor and action source are inherited from CoinsGrabFeatureSet.
 */
using System;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Detectors;
using BRITEVEX.Machines.Slots.Games.Common.Features.Detectors.Respin.Implementations;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.CoinsGrabFeature.Obsolete
{
    /// <summary>
    /// Declared without an access modifier, so the class is internal to its assembly.
    /// </summary>
    [Obsolete("use CoinsGrabFeatureSet instead. Used old detector")]
    class CoinsGrabFeatureSetOld : CoinsGrabFeatureSet
    {
        public CoinsGrabFeatureSetOld() : base(false)
        {
        }

        protected override FeatureDataBuilderBase CreateFeatureDataBuilder()
        {
            return new CoinsGrabFeatureDataBuilderOld();
        }

        protected override FeatureDetectorBase CreateFeatureDetector()
        {
            return new CompositeFeatureDetector(new CoinsGrabBaseGameFeatureDetector(),
                                                new CoinsGrabEndRespinFeatureDetector(new FeatureRespinDetectorCommandFactory()),
                                                ConditionMode.AnyReturnsTrue);
        }
    }
}
