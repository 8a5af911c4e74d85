/*
 * Gets the reel positions stored in a combination feature trigger's first value. The result is an
 * empty array when the trigger is null or its first value is not an NreCombinationInfo.
 */
using Core.Utils;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.ReelsJackpot
{
    public class CollectJackpotTriggeredIconsCommand : ICommandWithResult<int[]>
    {
        private readonly NreFeaturesTrigger _combinationFeatureTrigger;

        public CollectJackpotTriggeredIconsCommand(
            NreFeaturesTrigger combinationFeatureTrigger)
        {
            _combinationFeatureTrigger = combinationFeatureTrigger;
        }

        public void Execute()
        {
            if (_combinationFeatureTrigger != null)
            {
                var combinationInfoToFeature = _combinationFeatureTrigger.Values[0] as NreCombinationInfo;

                if (combinationInfoToFeature != null)
                {
                    Result = combinationInfoToFeature.positions;
                }
            }
            
            // This also covers a null positions array, so Result is never null after Execute.
            Result = Result ?? Array<int>.Empty;
        }

        public int[] Result { get; private set; }
    }
}
