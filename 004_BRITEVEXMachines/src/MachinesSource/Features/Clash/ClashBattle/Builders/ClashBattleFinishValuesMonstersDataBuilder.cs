/*
 * Reports each progressive stack's final state. For every index of _progressiveIds it reads the
 * PROGRESS value of that index's PROGRESSIVE_FEATURE state. It then prices that value with the
 * multiplier table times the bet multiplier. The dto carries the index as its type, the progress
 * as its amount and a fixed (0, 0, 0) icon location.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Features.Clash.ClashBattle.Dtos;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Clash.ClashBattle.Builders
{
    public class ClashBattleFinishValuesMonstersDataBuilder
    {
        private readonly Dictionary<int, Dictionary<int, double>> _multiplierValues;
        private readonly int[] _progressiveIds;

        public ClashBattleFinishValuesMonstersDataBuilder(Dictionary<int, Dictionary<int, double>> multiplierValues,
            int[] progressiveIds)
        {
            _multiplierValues = multiplierValues;
            _progressiveIds = progressiveIds;
        }

        internal List<StackMonstersDto> GetMonsterFinishValues(SpinResponseEx currentResponse)
        {
            var dtoCollection = new List<StackMonstersDto>();
            for (var progressId = 0; progressId < _progressiveIds.Length; progressId++)
            {
                var progress = currentResponse
                    .GetFeatureState("PROGRESSIVE_FEATURE", progressId)
                    .GetFeatureStateValue<int>("PROGRESS", System.Convert.ToInt32);

                // Zero progress skips the lookup, so the table needs no key 0; for example,
                // progress 3 with multiplier 2 and bet multiplier 5 gives 10.
                var prizeValue = progress > 0 ? 
                    _multiplierValues[progressId][progress] * currentResponse.Bet.MultiplierValue : 
                    0;
                
                dtoCollection.Add(new StackMonstersDto(progressId, progress, prizeValue, new IconLocation(0, 0, 0)));
            }
            
            return dtoCollection;
        }
    }
}
