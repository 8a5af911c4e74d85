/*
 * Holds the jackpot rewards as (jackpot id, amount) pairs, along with the spin's total win and the
 * previous total win. The same object serves as both the model DTO and the view DTO.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.MultiJackpot
{
    public class MultiJackpotModelDto : IFeatureModelDto, IFeatureViewDto
    {
		public readonly IReadOnlyList<KeyValuePair<int, double>> Rewards;
	    public readonly double JackpotTotalWin;
	    public readonly double TotalWin;
	    public readonly double PrevTotalWin;

	    public MultiJackpotModelDto(IReadOnlyList<KeyValuePair<int, double>> rewards, double totalWin, double prevTotalWin)
		{
			Rewards = rewards;
			TotalWin = totalWin;
			PrevTotalWin = prevTotalWin;
		    // The sum is computed once, at construction. Rewards of 20 and 30 give 50, and an
		    // empty list gives the seed 0.0.
		    JackpotTotalWin = rewards
                .Select(reward => reward.Value)
		        .Aggregate(0.0, (sum, val) => sum + val);
		}

		public bool HasRewards
		{
            get
            {
                return Rewards != null && Rewards.Any();
            }
		}
    }
}
