/*
 * Builds one StackMonstersDto per checkpoint-multiplier-set trigger in a spin response. Each dto
 * carries its stack's checkpoint value, its prize and the monster icon found at the trigger
 * position. For each progressive index the code first rewinds the progress counter by the number
 * of such triggers. It then steps the counter forward once per trigger to pick each multiplier
 * from the table passed in.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Clash.ClashBattle.Dtos;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Clash.ClashBattle.Builders
{
    public class ClashBattleChangeValuesMonstersDataBuilder
    {
        private readonly Dictionary<int, Dictionary<int, double>> _multiplierValues;
        private readonly int[] _monstersIcons;
        private readonly int[] _progressiveIds;

        public ClashBattleChangeValuesMonstersDataBuilder(Dictionary<int, Dictionary<int, double>> multiplierValues,
            int[] monstersIcons, 
            int[] progressiveIds)
        {
            _multiplierValues = multiplierValues;
            _monstersIcons = monstersIcons;
            _progressiveIds = progressiveIds;
        }

        internal List<StackMonstersDto> GetMonstersChangeValues(SpinResponseEx currentResponse)
        {
            var dtoCollection = new List<StackMonstersDto>();
            var monstersIconsInfo = currentResponse.Icons
                .Where(i => _monstersIcons.Contains(i.IconId))
                .ToList();
            
            // The loop variable is the array index, not a value held in _progressiveIds; it serves
            // as both the trigger target id and the multiplier table key.
            for (var progressId = 0; progressId < _progressiveIds.Length; progressId++)
            {
                var monstersTransitions = currentResponse.FeaturesTrigger
                    .ByWinType(FeaturesType.PROGRESSIVE_SETS_CHECKPOINT_MULTIPLIER_SET)
                    .ByTargetIds(new[] {progressId})
                    .ToArray();

                // Example: a progress state of 7 and three triggers give a start of 4, so the loop
                // uses coordinates 5, 6 and 7, and the last trigger lands on the final state.
                var progressValue = StartProgressValue(currentResponse, progressId, monstersTransitions.Count());
            
                foreach (var featuresTrigger in monstersTransitions)
                {
                    progressValue++;

                    // Null when no monster icon sits at the trigger's position.
                    var icon = monstersIconsInfo
                        .FirstOrDefault(icon => icon.Position == featuresTrigger.TriggerId);

                    var checkPointValue = (int)featuresTrigger.Values[0];
                    // The stepped value must be a key in this index's table, or the dictionary
                    // indexer throws KeyNotFoundException.
                    var prizeValue = _multiplierValues[progressId][progressValue] * currentResponse.Bet.MultiplierValue;
                    var monstersDto = new StackMonstersDto(featuresTrigger.TargetId, checkPointValue, prizeValue, icon);
                    dtoCollection.Add(monstersDto);
                }
            }
            
            return dtoCollection;
        }

        private static int StartProgressValue(SpinResponseEx currentResponse, int progressId, int correctValue)
        {
            var progressReset = 
                currentResponse.FeaturesTrigger
                    .ByWinType(FeaturesType.PROGRESSIVE_RANDOM_TRANSITION_TO_K)
                    .ByTargetIds(new[] { progressId })
                    .GetProgressResetValues().FirstOrDefault();
            
            // A reset trigger with a positive from-value replaces the current progress state as
            // the end point; with no trigger, or a zero value, the state is used.
            var progressResetFrom = progressReset?.progressResetFrom ?? 0;
            var startProgressValue = progressResetFrom > 0
                ? progressResetFrom
                : currentResponse.Progressive.GetProgressState(progressId);
            return startProgressValue - correctValue;
        }
    }
}
