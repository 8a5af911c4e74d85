/*
 * Configures the expanding-wild feature by creating its four parts from the same icon ids, reel
 * engine id and resource path. The feature fires only when the expanding-wild detector and the
 * not-start-slot detector both return true. The data builder turns responses into DTOs, the action
 * source animates them, and the resource monitor tracks the single resource path.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Detectors;
using BRITEVEX.Machines.Slots.Games.Common.Features.ResourceMonitors;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.ExpandingWild
{
    public class ExpandingWildFeatureSet : FeatureSetBase
    {
        protected readonly int ExpandingIconId;
        protected readonly int ExpandedIconId;
        protected readonly int ReelEngineId;
        protected readonly string ResourcePath;
        /// <summary>
        /// Passed to the detector to choose between checking combinations and checking plain win
        /// lines.
        /// </summary>
        protected readonly bool Combinations;

        public ExpandingWildFeatureSet(int expandingIconId, int expandedIconId, int reelEngineId, string resourcePath, bool combinations = true)
        {
            this.ExpandingIconId = expandingIconId;
            this.ExpandedIconId = expandedIconId;
            this.ReelEngineId = reelEngineId;
            this.ResourcePath = resourcePath;
            this.Combinations = combinations;
        }

        /// <summary>
        /// Fixed feature id, shared by every instance of this set.
        /// </summary>
        public override string Id => "ExpandingWildFeature";

        protected override FeatureDetectorBase CreateFeatureDetector()
        {
            return new CompositeFeatureDetector(new FeatureDetectorBase[]
            {
                new ExpandingWildDetector(ExpandingIconId, ExpandedIconId, Combinations),
                new NotStartSlotFeatureDetector(),
            }, ConditionMode.AllReturnTrue);
        }

        protected override FeatureDataBuilderBase CreateFeatureDataBuilder()
        {
            return new ExpandingWildFeatureDataBuilder(ExpandingIconId, ExpandedIconId);
        }

        protected override FeatureResourceMonitorBase CreateFeatureResourceMonitor()
        {
            return new SimpleResourceMonitor(new[] { this.ResourcePath });
        }

        protected override FeatureActionSourceBase CreateFeatureActionSource()
        {
            return new ExpandingWildFeatureActionSource(ResourcePath, ReelEngineId);
        }
    }
}
