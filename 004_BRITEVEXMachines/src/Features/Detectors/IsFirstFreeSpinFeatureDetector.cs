/*
 * Detects the first free spin by running IsFirstFreeSpinsDetectorCommand on the current response.
 */
using BRITEVEX.Machines.Slots.Games.Common.Commands.Predicates;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Detectors
{
    public class IsFirstFreeSpinFeatureDetector : FeatureDetectorBase
    {
        protected override bool CustomDetect(IResponseFeatureContext featureContext)
        {
            // A fresh command is built on each call, and Result is read only after Execute has
            // run.
            var isFreeSpinsCommand = new IsFirstFreeSpinsDetectorCommand(featureContext.CurrentResponse);
            
            isFreeSpinsCommand.Execute();

            return isFreeSpinsCommand.Result;
        }
    }
}
