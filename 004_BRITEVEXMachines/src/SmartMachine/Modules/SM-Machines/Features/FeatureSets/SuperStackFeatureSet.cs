/*
 * Assembles the super-stack feature from one set of icon ids and a path pattern. The detector gets
 * the ids, while the data builder and resource monitor get both the ids and the pattern, so all
 * parts work on the same icons.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.SuperStack;
using BRITEVEX.Machines.Slots.Games.Common.Features.Detectors;
using BRITEVEX.Machines.Slots.Games.Common.Features.ResourceMonitors.SuperStack;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.FeatureSets
{
    public class SuperStackFeatureSet : FeatureSetBase
    {
        /// <summary>
        /// The same array instance goes to the detector, data builder and resource monitor; this
        /// class does not copy it.
        /// </summary>
        protected readonly int[] SuperStackIconIds;
        protected readonly string SuperStackPathPattern;

        public SuperStackFeatureSet(
            int[] superStackIconIds, 
            string superStackPathPattern)
        {
            SuperStackIconIds = superStackIconIds;
            SuperStackPathPattern = superStackPathPattern;
        }

        public override string Id => "Super Stack Feature";

        protected override FeatureDetectorBase CreateFeatureDetector()
        {
            return new SuperStackFeatureDetector(SuperStackIconIds);
        }

        protected override FeatureDataBuilderBase CreateFeatureDataBuilder()
        {
            return new SuperStackFeatureDataBuilder(SuperStackIconIds, SuperStackPathPattern);
        }

        protected override FeatureActionSourceBase CreateFeatureActionSource()
        {
            return new SuperStackFeatureActionSource();
        }

        protected override FeatureResourceMonitorBase CreateFeatureResourceMonitor()
        {
            return new SuperStackFeatureResourceMonitor(SuperStackIconIds, SuperStackPathPattern);
        }
    }
}
