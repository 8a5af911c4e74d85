/*
 * Extends the base spin request so that spins which begin or gift free spins carry a scatter flag
 * from the server. The flag is read from the raw spin response and combined with the mini-bonus
 * flag. Other responses pass through unchanged.
 */
using System.Threading.Tasks;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using Evtero;
using BRITEVEX.Shared.API.Model.Game;
using BRITEVEX.Shared.Common;

namespace BRITEVEX.Machines.Slots.Games.Game35
{
    internal class SpookySchoolGameStateMachineComponent : GameStateMachineComponent
    {
        public SpookySchoolGameStateMachineComponent(
            Game game,
            IGameApi gameApi,
            BetManager betManager,
            ExecutionStrategies executionStrategies,
            MachinesExecutionStrategies machinesExecutionStrategies,
            StartBonusGameComponent startBonusGameComponent,
            MachinesEventAggregator machinesEventAggregator)
            : base(
                game,
                gameApi,
                betManager,
                executionStrategies,
                machinesExecutionStrategies,
                startBonusGameComponent,
                machinesEventAggregator)
        {
        }

        public override async Task<SpinResponseEx> DoRequest()
        {
            var res = await base.DoRequest();

            // The flag is overwritten only when free spins begin or are gifted. The raw response
            // must be a SpinResponse with a user_bet; otherwise IsScatter keeps the value the base
            // request produced.
            if (res != null && (res.FreeSpins.IsBegin || res.FreeSpins.IsGift))
            {
                var raw = res.RawResponse as SpinResponse;

                if (raw != null && raw.user_bet != null)
                {
                    // A mini-bonus alone also marks the spin as scatter, even if the server's
                    // is_scatter is false.
                    res.IsScatter = raw.user_bet.is_scatter || res.IsMiniBonus;
                }
            }

            return res;
        }
    }
}
