/*
 * Detects whether the current response carries at least one feature trigger of the win type set at
 * construction.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.GameNRE.Model;
using System.Linq;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Detectors
{
    public class FeatureTriggerByWinTypeDetector : FeatureDetectorBase
    {
        private readonly FeaturesType _featuresType;

        public FeatureTriggerByWinTypeDetector(FeaturesType featuresType)
        {
            _featuresType = featuresType;
        }

        protected override bool CustomDetect(IResponseFeatureContext featureContext)
        {
            // A response with no trigger of this type yields a count of 0 and therefore false.
            return featureContext.CurrentResponse.FeaturesTrigger.ByWinType(_featuresType).Count() > 0;
        }
    }
}
