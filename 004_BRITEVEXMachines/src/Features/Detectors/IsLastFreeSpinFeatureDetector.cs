/*
 * Detects the last free spin by running IsLastFreeSpinsDetectorCommand on the current and previous
 * responses. WasFreeSpinsLastRoundDetector instead reads a flag from the current response's Spin
 * data alone.
 */
using System;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Predicates;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Detectors
{
    [Obsolete("Class is deprecated, please use WasFreeSpinsLastRoundDetector instead. IsLastFreeSpinsDetectorCommand is not actual for restoring last spin")]
    public class IsLastFreeSpinFeatureDetector : FeatureDetectorBase
    {
        protected override bool CustomDetect(IResponseFeatureContext featureContext)
        {
            // The command is created on each call, and its Result is read after Execute.
            var isFreeSpinsCommand = new IsLastFreeSpinsDetectorCommand(featureContext.CurrentResponse, featureContext.PreviousResponse);

            isFreeSpinsCommand.Execute();

            return isFreeSpinsCommand.Result;
        }
    }
}
