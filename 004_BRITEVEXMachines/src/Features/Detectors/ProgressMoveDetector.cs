/*
 * Detects that the given progressive moved forward in the current response.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Detectors
{
    public class ProgressMoveDetector : FeatureDetectorBase
    {
        private readonly int _progressId;

        public ProgressMoveDetector(int progressId)
        {
            _progressId = progressId;
        }

        protected override bool CustomDetect(IResponseFeatureContext featureContext)
        {
            // Only a strictly positive delta counts; a delta of 0 or below gives false.
            return featureContext.CurrentResponse.Progressive.GetProgressDelta(_progressId) > 0;
        }
    }
}
