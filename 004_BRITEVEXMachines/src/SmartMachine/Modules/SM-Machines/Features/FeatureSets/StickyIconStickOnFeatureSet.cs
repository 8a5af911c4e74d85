/*
 * Assembles the stick-on sticky-icon feature from the sticky-icon detector, the combination data
 * builder and an action source configured with the two icon indices.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.ActionSources;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.StickyIcons;
using BRITEVEX.Machines.Slots.Games.Common.Features.Detectors.StickyIcons;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.FeatureSets
{
    /// <summary>
    ///     Sticky icon feature sets used to stick a particular symbol instead of full reel.
    /// </summary>
    internal class StickyIconStickOnFeatureSet : FeatureSetBase
    {
        public override string Id => "StickyIconStickOnFeature";

        protected override FeatureDetectorBase CreateFeatureDetector()
        {
            return new StickyIconsFeatureDetector();
        }

        protected override FeatureDataBuilderBase CreateFeatureDataBuilder()
        {
            return new StickyIconsCombinationFeatureDataBuilder();
        }

        /// <summary>
        /// Reads StickyIconIndex and HidingIconIndex at call time, so they must be set before the
        /// action source is created. The ints are passed by value, so later changes do not reach an
        /// action source that already exists.
        /// </summary>
        protected override FeatureActionSourceBase CreateFeatureActionSource()
        {
            return new StickyIconsFeatureActionSource(
                true,
                StickyIconIndex,
                HidingIconIndex
            );
        }

        /// <summary>
        /// Both indices default to -1 and are passed through unchanged when they are not set.
        /// </summary>
        public int StickyIconIndex = -1;
        public int HidingIconIndex = -1;
    }
}
