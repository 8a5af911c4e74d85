/*
 * Bundles a feature id with four ready-made parts (detector, data builder, action source and
 * resource monitor) and hands them back through the FeatureSetBase factory overrides instead of
 * constructing new ones. Each Create method returns the instance given to the constructor, so
 * repeated calls share one object.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Abstract
{
    /// <summary>
    /// Describe feature config for container machine
    /// </summary>
    public class ContainerFeaturesConfig : FeatureSetBase
    {
        private readonly string _id;
        private readonly FeatureResourceMonitorBase _resourceMonitor;
        private readonly FeatureActionSourceBase _actionSource;
        /// <summary>
        /// These two fields are public and writable, unlike the others, so their Create methods
        /// return whatever is assigned at the time of the call.
        /// </summary>
        public FeatureDetectorBase _detectorBase;
        public FeatureDataBuilderBase _featureDataBuilder;

        public override string Id
        {
            get { return _id; }
        }

        /// <summary>
        /// Stores the arguments as given with no null check, so a null part is later returned as
        /// null by its Create method.
        /// </summary>
        public ContainerFeaturesConfig(string id, FeatureResourceMonitorBase resourceMonitor, FeatureActionSourceBase actionSource, FeatureDetectorBase detectorBase, FeatureDataBuilderBase featureDataBuilder)
        {
            _id = id;
            _actionSource = actionSource;
            _resourceMonitor = resourceMonitor;
            _detectorBase = detectorBase;
            _featureDataBuilder = featureDataBuilder;
        }

        protected override FeatureDetectorBase CreateFeatureDetector()
        {
            return _detectorBase;
        }

        protected override FeatureDataBuilderBase CreateFeatureDataBuilder()
        {
            return _featureDataBuilder;
        }

        protected override FeatureActionSourceBase CreateFeatureActionSource()
        {
            return _actionSource;
        }

        protected override FeatureResourceMonitorBase CreateFeatureResourceMonitor()
        {
            return _resourceMonitor;
        }
    }
}
