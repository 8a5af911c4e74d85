/*
 * Reports a multi-jackpot when the current response's triggers include a progressive win that
 * targets "PROGRESSIVE_FEATURE" with an id among the configured jackpot ids. The filters narrow
 * the sequence one after another, and Any stops at the first match.
 */
using System.Linq;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.MultiJackpot
{
    public class MultiJackpotFeatureDetector : FeatureDetectorBase
    {
        private readonly int[] _jackpotIds;

		public MultiJackpotFeatureDetector(int[] jackpotIds)
		{
            _jackpotIds = jackpotIds;
		}

        protected override bool CustomDetect(IResponseFeatureContext featureContext)
        {
            var response = featureContext.CurrentResponse;
            return response.FeaturesTrigger
                .ByWinType(FeaturesType.Progressive)
                .ByTargetType("PROGRESSIVE_FEATURE")
                .ByTargetIds(_jackpotIds)
                .Any();
        }
    }
}
