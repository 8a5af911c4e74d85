/*
 * Detects a start response: no previous response exists and the current one is a
 * StartGameResponseEx.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Detectors
{
	internal class StartSlotFeatureDetector : FeatureDetectorBase
	{
		protected override bool CustomDetect(IResponseFeatureContext featureContext)
		{
			// Both conditions must hold, so a StartGameResponseEx that arrives after another
			// response fails.
			return featureContext.PreviousResponse == null && featureContext.CurrentResponse is StartGameResponseEx;
		}
	}
}
