/*
 * Variant of the sticky-icons set that keeps its parent's detector and its id "StickyWildFeature".
 * It swaps in a transforming data builder, a new action source and a monitor for the sticky-wild
 * popup scene. The unsticked icon id goes to the data builder, and the sticky wild icon id goes to
 * the action source.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.ActionSources.TransformedStickyIcons;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.TransformedStickyIcons;
using BRITEVEX.Machines.Slots.Games.Common.Features.ResourceMonitors;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.FeatureSets
{
    public class TransformedStickyIconsFeatureSet : StickyIconsFeatureSet
    {
        private readonly int _unstickedIconId;
        private readonly int _stickyWildIconId;

        public TransformedStickyIconsFeatureSet(
            int unstickedIconId, 
            int stickyWildIconId)
        {
            _unstickedIconId = unstickedIconId;
            _stickyWildIconId = stickyWildIconId;
        }

        protected override FeatureDataBuilderBase CreateFeatureDataBuilder()
        {
            return new TransformedStickyIconsFeatureDataBuilder(_unstickedIconId);
        }

        protected override FeatureActionSourceBase CreateFeatureActionSource()
        {
            return new TransformedStickyIconsFeatureActionSource(_stickyWildIconId, 0);
        }

        protected override FeatureResourceMonitorBase CreateFeatureResourceMonitor()
        {
            return new SimpleResourceMonitor(new[] {"slot/popups/stickywild/scene.object"});
        }
    }
}
