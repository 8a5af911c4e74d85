/*
 * Assembles the number-drawing feature under the id "NumberDrawing" from a detector, a data
 * builder, an action source and a resource monitor. The data builder and action source are created
 * with fixed arguments here, so this set takes no configuration.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.NumbersDrawing;
using BRITEVEX.Machines.Slots.Games.Common.Features.Detectors.NumbersDrawing;
using BRITEVEX.Machines.Slots.Games.Common.Features.ResourceMonitors;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.FeatureSets
{
    public class NumbersDrawingFeatureSet : FeatureSetBase
    {
        public override string Id => "NumberDrawing";
        protected override FeatureDetectorBase CreateFeatureDetector()
        {
            return new NumbersDrawingFeatureDetector();
        }

        protected override FeatureDataBuilderBase CreateFeatureDataBuilder()
        {
            return new NumbersDrawingFeatureDataBuilder(new NumbersDrawingFeatureDataBuilderConfig(new int[1], "Silver", "Gold"));
        }

        protected override FeatureActionSourceBase CreateFeatureActionSource()
        {
            return new NumbersDrawingFeatureActionSource(0, null);
        }

        protected override FeatureResourceMonitorBase CreateFeatureResourceMonitor()
        {
            // Only this one popup scene path is handed to the monitor.
            return new SimpleResourceMonitor(new[] {"slot/popups/numberDrawing/scene.object"});
        }


    }
}
