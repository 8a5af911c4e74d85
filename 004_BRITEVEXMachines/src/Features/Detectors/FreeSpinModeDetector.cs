/*
 * Detects whether the current response's free spin mode id is one of the ids given at
 * construction.
 */
using Linq.Extras;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Detectors
{
    public class FreeSpinModeDetector : FeatureDetectorBase
    {
        private readonly int[] _freeSpinModeIds;

        public FreeSpinModeDetector(int[] freeSpinModeIds)
        {
            _freeSpinModeIds = freeSpinModeIds;
        }

        protected override bool CustomDetect(IResponseFeatureContext featureContext)
        {
            // Linq.Extras IndexOf returns -1 for an absent id. For ids {2, 4} and mode 4, it
            // returns index 1, so the result is true.
            return _freeSpinModeIds.IndexOf(featureContext.CurrentResponse.FreeSpinModeId) != -1;
        }
    }
}
