/*
 * Passes whenever a previous response exists, that is, on every response except the first one the
 * context sees.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Detectors
{
	public class NotStartSlotFeatureDetector : FeatureDetectorBase
	{
		protected override bool CustomDetect(IResponseFeatureContext featureContext)
		{
			return featureContext.PreviousResponse != null;
		}
	}
}
