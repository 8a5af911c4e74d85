/*
 * Calls the base spin request and then raises extra flags on the response. A positive SurpriseType
 * marks the spin as a scatter. A progressive whose current progress has reached its size marks it
 * as a bonus. Both flags are only ever set to true here, never cleared, and a null result is
 * returned unchanged.
 */
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Shared.Common;

namespace BRITEVEX.Machines.Slots.Games.Game332
{
    internal class PeterPanGameStateMachineComponent : GameStateMachineComponent
    {
        public PeterPanGameStateMachineComponent(Game game,
            IGameApi gameApi,
            BetManager betManager,
            ExecutionStrategies executionStrategies,
            MachinesExecutionStrategies machinesExecutionStrategies,
            StartBonusGameComponent startBonusGameComponent, 
            MachinesEventAggregator machinesEventAggregator)
            : base(game, gameApi, betManager, executionStrategies, machinesExecutionStrategies, startBonusGameComponent, machinesEventAggregator) { }

        public override async Task<SpinResponseEx> DoRequest()
        {
            var result = await base.DoRequest();
            if (result != null)
            {
                // A SurpriseType of zero or below leaves IsScatter as the base request returned
                // it.
                if (result.SurpriseType > 0)
                {
                    result.IsScatter = true;
                }

                if (result.ProgressiveStates != null &&
                    result.ProgressiveStates.Any(p => p.currentProgress == p.progressiveSize))
                {
                    result.IsBonus = true;
                }
            }

            return result;
        }
    }
}
