/*
 * Extends the spin request so that each non-null response has its ViewReels passed through
 * SoaringSpinsUtils.ReplaceWithValidIds before anything else reads them. A null response is
 * returned untouched.
 */
#region using

using System.Threading.Tasks;
using Evtero;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Infra.StateMachine;
using BRITEVEX.Machines.Slots.Components.StateMachine;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Shared.Common;


#endregion

namespace BRITEVEX.Machines.Slots.Games.Game296
{
    internal class SoaringSpinsGameStateMachineComponent : GameStateMachineComponent
    {
        public SoaringSpinsGameStateMachineComponent(Game game, IGameApi gameApi, BetManager betManager, ExecutionStrategies executionStrategies, MachinesExecutionStrategies machinesExecutionStrategies, StartBonusGameComponent startBonusGameComponent, MachinesEventAggregator machinesEventAggregator) : base(game, gameApi, betManager, executionStrategies, machinesExecutionStrategies, startBonusGameComponent, machinesEventAggregator)
        {
        }

        public override async Task<SpinResponseEx> DoRequest()
        {
            var spinResponseEx = await base.DoRequest();
            if(spinResponseEx != null)
            {
                // Reel view, icon enumerator and popups all expect the shifted ids, so this
                // conversion has to happen once here, right after the response arrives.
                spinResponseEx.ViewReels = SoaringSpinsUtils.ReplaceWithValidIds(spinResponseEx.ViewReels);
            }
            return spinResponseEx;
        }
    }
}
