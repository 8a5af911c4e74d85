/*
 * Marks the feature as detected when the current response's jackpot data reports that any of the
 * configured jackpot ids was won. The id array is stored by reference, as passed in by the feature
 * set.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.JackpotShowPopup
{
    internal class IsAnyJackpotWonFeatureDetector : FeatureDetectorBase
    {
        private readonly int[] _jackpotIds;

        public IsAnyJackpotWonFeatureDetector(int[] jackpotIds)
        {
            _jackpotIds = jackpotIds;
        }

        protected override bool CustomDetect(IResponseFeatureContext featureContext)
        {
            return featureContext.CurrentResponse.Jackpot.IsAnyJackpotWon(_jackpotIds);
        }
    }
}
