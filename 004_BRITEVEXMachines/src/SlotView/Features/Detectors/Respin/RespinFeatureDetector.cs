/*
 * Reports a respin feature when the current spin response contains a respin, or when the previous
 * response did. Each check goes through a command from the injected factory.
 */
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Detectors.Respin.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Detectors.Respin
{
    public class RespinFeatureDetector : FeatureDetectorBase
    {
        private readonly IRespinDetectorCommandFactory _respinDetectorCommandFactory;

        public RespinFeatureDetector
            (
            IRespinDetectorCommandFactory respinDetectorCommandFactory
            )
        {
            _respinDetectorCommandFactory = respinDetectorCommandFactory;
        }

        protected override bool CustomDetect(IResponseFeatureContext featureContext)
        {
            var isRespinInCurrent = _respinDetectorCommandFactory.GetRespinDetectorCommand(featureContext.CurrentResponse)
                .GetCommandResult(); //Current
            // The "||" and "&&" short-circuit, so the previous response is checked only when the
            // current one has no respin and a previous response exists. With a null previous
            // response, the result is just the current check.
            return isRespinInCurrent || featureContext.PreviousResponse != null &&
            _respinDetectorCommandFactory.GetRespinDetectorCommand(featureContext.PreviousResponse)
                .GetCommandResult(); //Previous
        }
    }
}
