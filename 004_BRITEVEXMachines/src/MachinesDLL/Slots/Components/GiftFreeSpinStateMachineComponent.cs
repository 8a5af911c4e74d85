/*
 * Adjusts spin responses during gift free spins. After the base request completes, a response
 * whose user bet is flagged as a scatter is changed into the start of a regular free-spin round.
 * It is marked with the FREE_SPINS scatter type, with IsBegin set and IsGift cleared. A null
 * response, or any response outside gift free spins, is returned unchanged.
 */
using Evtero;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Shared.Common;
using System.Threading.Tasks;

namespace BRITEVEX.Machines.Slots.Components
{
    internal class GiftFreeSpinStateMachineComponent : GameStateMachineComponent
    {
        public GiftFreeSpinStateMachineComponent(Game game, IGameApi gameApi, BetManager betManager, ExecutionStrategies executionStrategies, MachinesExecutionStrategies machinesExecutionStrategies, StartBonusGameComponent startBonusGameComponent, MachinesEventAggregator machinesEventAggregator) : base(game, gameApi, betManager, executionStrategies, machinesExecutionStrategies, startBonusGameComponent, machinesEventAggregator)
        {
        }

        public override async Task<SpinResponseEx> DoRequest()
        {
            var response = await base.DoRequest();
            if (response != null && GameEnvironment.SlotState.IsGiftFreeSpins)
            {
                var ore = response.AsOre();
                var isScatter = ore.user_bet.is_scatter;
                // Clearing IsGift here makes the free spins that follow be treated as regular ones
                // rather than as a continuation of the gift round.
                if (isScatter)
                {
                    response.ScatterType = "FREE_SPINS";
                    response.FreeSpins.IsBegin = true;
                    response.FreeSpins.IsGift = false;
                }
            }

            return response;
        }
    }
}
