/*
 * Extends the spin request so that a response WizardOfLuckUtils judges a progressive win, against
 * the state machine's current response, is marked as a scatter before it is returned.
 */
using System.Threading.Tasks;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game336
{
    internal class WizardOfLuckGameStateMachineComponent : GameStateMachineComponent
    {
        public WizardOfLuckGameStateMachineComponent(Evtero.Game game, IGameApi gameApi, BetManager betManager, BRITEVEX.Shared.Common.ExecutionStrategies executionStrategies, MachinesExecutionStrategies machinesExecutionStrategies, StartBonusGameComponent startBonusGameComponent, MachinesEventAggregator machinesEventAggregator)
            : base(game, gameApi, betManager, executionStrategies, machinesExecutionStrategies, startBonusGameComponent, machinesEventAggregator)
        {
        }

        public override async Task<SpinResponseEx> DoRequest()
        {
            // A null result from the base request is returned unchanged.
            SpinResponseEx spinResponse = await base.DoRequest();
            // CurrentResponse is read after the await, so the check uses whatever the state
            // machine holds at that point.
            if (spinResponse != null && WizardOfLuckUtils.IsProgressiveWin(spinResponse, StateMachine.MakeRequest.CurrentResponse))
            {
                spinResponse.IsScatter = true;
            }
            return spinResponse;
        }
    }
}
