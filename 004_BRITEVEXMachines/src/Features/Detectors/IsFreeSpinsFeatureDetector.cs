/*
 * Detects free spins by running IsFreeSpinsDetectorCommand on the current and previous responses
 * together.
 */
using BRITEVEX.Machines.Slots.Games.Common.Commands.Predicates;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Detectors
{
    public class IsFreeSpinsFeatureDetector : FeatureDetectorBase
    {
        protected override bool CustomDetect(IResponseFeatureContext featureContext)
        {
            // Built anew on each call with both responses; Result is valid only after Execute.
            var isFreeSpinsCommand = new IsFreeSpinsDetectorCommand(featureContext.CurrentResponse, featureContext.PreviousResponse);

            isFreeSpinsCommand.Execute();

            return isFreeSpinsCommand.Result;
        }
    }
}
