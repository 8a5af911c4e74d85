/*
 * Triggers the numbers-drawing feature when the current response's feature triggers produce at
 * least one free-spins-per-position entry. The detector delegates the check to a separate command
 * so other code can run the same check.
 */
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.NumbersDrawing;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.NumbersDrawing;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Detectors.NumbersDrawing
{
    public class NumbersDrawingFeatureDetector : FeatureDetectorBase
    {
        protected override bool CustomDetect(IResponseFeatureContext featureContext)
        {
            return CustomDetectCore(featureContext);
        }

        private bool CustomDetectCore(IResponseFeatureContext featureContext)
        {
            return new NumbersDrawingFeatureDetectorCommand(featureContext.CurrentResponse.FeaturesTrigger).GetCommandResult();
        }
    }

    public class NumbersDrawingFeatureDetectorCommand : ICommandWithResult<bool>
    {
        private readonly NreFeaturesTrigger[] _featuresTrigger;

        public NumbersDrawingFeatureDetectorCommand(NreFeaturesTrigger[] featuresTrigger)
        {
            _featuresTrigger = featuresTrigger;
        }

        public void Execute()
        {
            // Example: a DTO whose FreeSpinsPerPositionInfos has two entries gives true; an empty
            // array gives false.
            Result = new GetFreeSpinsPerPositionDtoCommand(_featuresTrigger).GetCommandResult().FreeSpinsPerPositionInfos.Length != 0;
        }

        /// <summary>
        /// Stays false until Execute runs.
        /// </summary>
        public bool Result { get; private set; }
    }
}
