/*
 * Wraps the base spin request. Each new response is compared with the one held by the make-request
 * state, and a bonus response that raises the free-spin count is turned into a free-spin start.
 */
using System.Threading.Tasks;
using Evtero;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.DynamicBonus;
using BRITEVEX.Shared.Common;

namespace BRITEVEX.Machines.Slots.Games.Game265
{
    class LovePandaGameStateMachineComponent : GameStateMachineComponent
    {
        public LovePandaGameStateMachineComponent(Game game, IGameApi gameApi, BetManager betManager, ExecutionStrategies executionStrategies, 
            MachinesExecutionStrategies machinesExecutionStrategies, StartBonusGameComponent startBonusGameComponent, 
            MachinesEventAggregator machinesEventAggregator) 
            : base(game, gameApi, betManager, executionStrategies, machinesExecutionStrategies, startBonusGameComponent, machinesEventAggregator)
        {
        }

        public override async Task<SpinResponseEx> DoRequest()
        {
            var spin = await base.DoRequest();
            // A null result from the base request is passed back unchanged.
            if (spin != null)
            {
                var lastSpin = StateMachine.MakeRequest.CurrentResponse;
                // Example: previous count 2, new count 5 with IsBonus true gives IsBonus false and
                // FreeSpins.IsBegin true; an equal or lower count leaves the response untouched.
                if (spin.IsBonus && spin.FreeSpins.Count > lastSpin.FreeSpins.Count)
                {
                    spin.IsBonus = false;
                    spin.FreeSpins.IsBegin = true;
                }
            }
            return spin;
        }
    }
}
