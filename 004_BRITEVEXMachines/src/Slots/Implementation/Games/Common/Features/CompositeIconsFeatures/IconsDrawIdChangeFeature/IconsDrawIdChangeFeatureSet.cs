/*
 * Wires the icon draw-id change feature together. Its detector fires when any of the detect ids
 * appears, its data builder collects the replacements, and its action source dispatches them. The
 * Id defaults to "IconsDrawIdChangeFeature" but can be overridden for multiple instances.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.CompositeIconsFeatures.IconsPredicate;
using BRITEVEX.Machines.Slots.Games.Common.IconReplacement.Builders;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.CompositeIconsFeatures.IconsDrawIdChangeFeature
{
    internal class IconsDrawIdChangeFeatureSet : FeatureSetBase
    {
        private readonly IconReplacementBuilderConfiguration[] _changeIconIds;
        private readonly IIconPredicate _iconPredicate;
        private readonly int[] _detectIconsIds;

        public IconsDrawIdChangeFeatureSet(int[] detectIconsIds, IconReplacementBuilderConfiguration[] changeIconIds, string featureId = "IconsDrawIdChangeFeature",
            IIconPredicate iconPredicate = null)
        {
            Id = featureId;
            _detectIconsIds = detectIconsIds;
            _changeIconIds = changeIconIds;
            // May stay null here; the data builder then uses DefaultIconPredicate.
            _iconPredicate = iconPredicate;
        }

        public override string Id { get; }

        protected override FeatureDetectorBase CreateFeatureDetector()
        {
            // The detector gets no field indexes, so detection looks only at game field 0. The
            // replacements themselves use each configuration's own ReelEngineId.
            return new IconsDetector(_detectIconsIds);
        }

        protected override FeatureDataBuilderBase CreateFeatureDataBuilder()
        {
            return new IconsDrawIdChangeFeatureDataBuilder(_changeIconIds, _iconPredicate);
        }

        protected override FeatureActionSourceBase CreateFeatureActionSource()
        {
            return new IconsDrawIdChangeFeatureActionSource();
        }
    }
}
