/*
 * Wraps the base spin request. When it completes, a non-null response has IsScatter cleared before
 * it is returned, so anything reading the response afterwards sees the scatter flag unset for this
 * game. A null response passes through unchanged.
 */
using System.Threading.Tasks;
using Autofac;
using Evtero;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Shared.Common;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game47
{
    internal class LoveInVeniceGameStateMachineComponent : GameStateMachineComponent
    {
        public LoveInVeniceGameStateMachineComponent(Game game, IGameApi gameApi, BetManager betManager, ExecutionStrategies executionStrategies,
            MachinesExecutionStrategies machinesExecutionStrategies, StartBonusGameComponent startBonusGameComponent, MachinesEventAggregator machinesEventAggregator)
            : base(game, gameApi, betManager, executionStrategies, machinesExecutionStrategies, startBonusGameComponent, machinesEventAggregator)
        {
        }

        public override async Task<SpinResponseEx> DoRequest()
        {
            var scatter = await base.DoRequest();
            if (scatter != null)
            {
                scatter.IsScatter = false;
            }
            return scatter;
        }
    }
}
