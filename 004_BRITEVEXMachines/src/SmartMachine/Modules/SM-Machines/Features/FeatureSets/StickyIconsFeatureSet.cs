/*
 * Pairs the sticky-icon detector with the sticky-icon data builder under the id
 * "StickyWildFeature". The action source and resource monitor are inherited from FeatureSetBase.
 * TransformedStickyIconsFeatureSet reuses this detector and id.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.StickyIcons;
using BRITEVEX.Machines.Slots.Games.Common.Features.Detectors.StickyIcons;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.FeatureSets
{
    public class StickyIconsFeatureSet : FeatureSetBase
    {
        public override string Id => "StickyWildFeature";

        protected override FeatureDetectorBase CreateFeatureDetector()
        {
            return new StickyIconsFeatureDetector();
        }

        protected override FeatureDataBuilderBase CreateFeatureDataBuilder()
        {
            return new StickyIconsFeatureDataBuilder();
        }
    }
}
