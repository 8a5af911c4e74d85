/*
 * Extends the spin request. When a response begins or gifts free spins, IsScatter is recomputed
 * from the raw server bet: it is true if the bet's is_scatter flag or the response's mini-bonus
 * flag is set. SpinovationsFreeSpinsIndicatorComponent reads that flag and skips its free-spin
 * event when it is set.
 */
using System;
using System.Threading.Tasks;
using Evtero;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Shared.API.Model.Game;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Shared.Common;

namespace BRITEVEX.Machines.Slots.Games.Game40
{
    internal class SpinovationsGameStateMachineComponent : GameStateMachineComponent
    {
        public SpinovationsGameStateMachineComponent(Game game, IGameApi gameApi, BetManager betManager, ExecutionStrategies executionStrategies, MachinesExecutionStrategies machinesExecutionStrategies, StartBonusGameComponent startBonusGameComponent, MachinesEventAggregator machinesEventAggregator)
            : base(game, gameApi, betManager, executionStrategies, machinesExecutionStrategies, startBonusGameComponent, machinesEventAggregator)
        {
        }

        public override async Task<SpinResponseEx> DoRequest()
        {
            var response = await base.DoRequest();
            // A null response, or one that neither begins nor gifts free spins, is returned with
            // the flags the base request gave it.
            if (response != null && (response.FreeSpins.IsBegin || response.FreeSpins.IsGift))
            {
                // If the raw response is not a SpinResponse or has no user_bet, IsScatter keeps
                // its earlier value.
                var spinResponse = response.RawResponse as SpinResponse;
                if (spinResponse?.user_bet != null)
                    response.IsScatter = spinResponse.user_bet.is_scatter || response.IsMiniBonus;
            }

            return response;
        }
    }
}
