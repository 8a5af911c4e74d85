/*
 * Turns a spin response into a MultiJackpotModelDto. For each configured jackpot id it reads how
 * far that jackpot's progress advanced. It adds one (id, amount) reward per win, with the amount
 * taken from GetWin using the triggers, the win index and the total bet. In free spins, both the
 * current and the previous response go through FreeSpinWinAmountCalculator; otherwise the spin's
 * WinAmount is used and the previous total is 0. The view DTO is the model itself.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.Features.JackpotIndication;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Utils;
using BRITEVEX.GameNRE.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.MultiJackpot
{
    public class MultiJackpotDataBuilder : JackpotDataBuilderBase
    {
        private readonly int[] _jackpotIds;
        /// <summary>
        /// Taken from the init context in OnInitialize and read during every calculation.
        /// </summary>
        private SlotStateProvider _slotStateProvider;

        public MultiJackpotDataBuilder(int[] jackpotIds)
        {
            _jackpotIds = jackpotIds;
        }

        protected override void OnInitialize(IFeatureInitializeDataContext featureInitializeContext)
        {
            _slotStateProvider = featureInitializeContext.SlotStateProvider;
        }

        public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext)
        {
            var rewards = new List<KeyValuePair<int, double>>();
	        var spin = featureContext.CurrentResponse;
            foreach (var jackpotId in _jackpotIds)
			{
                // A delta of 0 or less adds nothing. Example: a delta of 2 for id 3 calls GetWin
                // with indices 1 and 2 and adds two entries keyed 3.
                var numberOfWins = spin.Progressive.GetProgressDelta(jackpotId);
				for (var i = 1; i <= numberOfWins; i++)
				{
                    var amount = GetWin(spin.FeaturesTrigger, jackpotId, i, GetTotalBet(spin.Bet));
					rewards.Add(new KeyValuePair<int, double>(jackpotId, amount));
				}
			}

		    double totalWin;
		    // Stays 0 outside free spins, so the pre-popup amount is then just the jackpot sum.
		    double prevTotalWin = 0;
            if (_slotStateProvider.IsFreespins)
            {
                totalWin = FreeSpinWinAmountCalculator.CalculateWithInitialAmount(spin);
                prevTotalWin = FreeSpinWinAmountCalculator.CalculateWithInitialAmount(featureContext.PreviousResponse);
            }
            else
            {
                totalWin = spin.WinAmount;
            }

	        return new MultiJackpotModelDto(rewards, totalWin, prevTotalWin);
        }

        public override IFeatureViewDto CustomCalculateViewDto(IFeatureModelDto featureModelDto)
        {
            // Returns the same instance as the view DTO. The cast throws if another model type is
            // passed in.
            return (MultiJackpotModelDto) featureModelDto;
        }
    }
}
