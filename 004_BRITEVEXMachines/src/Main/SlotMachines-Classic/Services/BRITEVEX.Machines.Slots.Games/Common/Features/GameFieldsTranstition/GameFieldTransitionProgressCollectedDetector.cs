/*
 * Fires once, on the spin whose progress move carries the tracked progressive from below the
 * maximum to at or above it.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.GameFieldsTranstition {
    public class GameFieldTransitionProgressCollectedDetector : FeatureDetectorBase {
        private readonly int _progressId;
        private readonly int _maxProgressValue;
        public GameFieldTransitionProgressCollectedDetector(int progressId, int maxProgressValue) {
            _progressId = progressId;
            _maxProgressValue = maxProgressValue;
        }

        #region Overrides of FeatureDetectorBase

        protected override bool CustomDetect(IResponseFeatureContext featureContext) {
            int moveDelta = featureContext.CurrentResponse.Progressive.GetProgressDelta(_progressId);
            int progressState = featureContext.CurrentResponse.Progressive.GetProgressState(_progressId);
            // Example with max 28: state 30 with delta 4 gives 26 before the move, so it returns
            // true. The next spin at 31 with delta 1 starts at 30 and returns false.
            return progressState >= _maxProgressValue && progressState - moveDelta < _maxProgressValue;
        }

        #endregion
    }
}
