/*
 * Detects respins in the current response or in the one before it.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Detectors
{
    public class RespinsFeatureDetector : FeatureDetectorBase
    {
        protected override bool CustomDetect(IResponseFeatureContext featureContext)
        {
            // A previous count of 1 with a current count of 0 still passes; the null check covers
            // the first response.
            return featureContext.CurrentResponse.RespinCount > 0 || featureContext.PreviousResponse != null && featureContext.PreviousResponse.RespinCount > 0;
        }
    }
}
