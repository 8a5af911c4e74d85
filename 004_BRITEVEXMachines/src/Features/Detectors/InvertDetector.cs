/*
 * Negates a wrapped detector, so any condition can be used in its opposite sense, for example
 * inside a CompositeFeatureDetector.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Detectors
{
    public class InvertDetector : FeatureDetectorBase
    {
        private readonly FeatureDetectorBase _detector;

        public InvertDetector(FeatureDetectorBase detector)
        {
            _detector = detector;
        }

        protected override bool CustomDetect(IResponseFeatureContext featureContext)
        {
            // Goes through the child's public Detect rather than its CustomDetect.
            return !_detector.Detect(featureContext);
        }
    }
}
