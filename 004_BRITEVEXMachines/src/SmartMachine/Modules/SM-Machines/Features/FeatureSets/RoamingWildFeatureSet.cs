/*
 * Assembles the roaming-wild feature. The detector combines three free-spin checks, the data
 * builder receives the wild multiplier map and moving-icon trigger id from the constructor, and
 * the resource monitor watches one popup scene.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.RoamingWild;
using BRITEVEX.Machines.Slots.Games.Common.Features.Detectors;
using BRITEVEX.Machines.Slots.Games.Common.Features.ResourceMonitors;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.FeatureSets
{
    internal class RoamingWildFeatureSet : FeatureSetBase
    {
        /// <summary>
        /// Stored as given and passed on to RoamingWildDataBuilder; this class shares the map
        /// rather than copying it.
        /// </summary>
        protected readonly Dictionary<int, int> WildMultipliersMap;
        protected readonly int MovingIconTriggerId;

        public override string Id => "RoamingWildFeatureSetId";

        public RoamingWildFeatureSet(Dictionary<int, int> wildMultipliersMap, int movingIconTriggerId)
        {
            WildMultipliersMap = wildMultipliersMap;
            MovingIconTriggerId = movingIconTriggerId;
        }

        protected override FeatureDetectorBase CreateFeatureDetector()
        {
            // The first, any and last free-spin checks are wrapped in one CompositeFeatureDetector
            // under ConditionMode.AnyReturnsTrue.
            return new CompositeFeatureDetector(
                new FeatureDetectorBase[]
                {
                    new IsFirstFreeSpinFeatureDetector(),
                    new IsFreeSpinsFeatureDetector(),
                    new IsLastFreeSpinFeatureDetector()
                },
                ConditionMode.AnyReturnsTrue
                );
        }

        protected override FeatureDataBuilderBase CreateFeatureDataBuilder()
        {
            return new RoamingWildDataBuilder(WildMultipliersMap, MovingIconTriggerId);
        }

        protected override FeatureResourceMonitorBase CreateFeatureResourceMonitor()
        {
            return new SimpleResourceMonitor(new[] { "slot/popups/RoamingWild/scene.object" });
        }

        protected override FeatureActionSourceBase CreateFeatureActionSource()
        {
            return new RoamingWildActionSource();
        }
    }
}
