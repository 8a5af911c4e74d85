/*
 * Triggers when any combination in the current response contains one of the configured icon ids.
 * With checkWinLines set, only combinations that are win lines count.
 */
using System.Linq;
using BRITEVEX.Machines.Networking.Infos;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Detectors.WinLines
{
	public class IconsInCombinationsFeatureDetector : FeatureDetectorBase
	{
        private readonly int[] _iconIds;
	    private readonly bool _checkWinLines;
		
        public IconsInCombinationsFeatureDetector(int[] iconIds, bool checkWinLines = false)
		{
		    _iconIds = iconIds;
		    _checkWinLines = checkWinLines;
		}

        protected override bool CustomDetect(IResponseFeatureContext featureContext)
        {
            // The default path accepts every combination type, so it can match more responses than
            // the win-line path.
            if (!_checkWinLines)
                return featureContext.CurrentResponse.Combination.GetAll().GetIconsByIconIds(_iconIds).Any();

            return featureContext.CurrentResponse.Combination.GetAll().GetWinLines().GetIconsByIconIds(_iconIds).Any();
        }
	}
}
