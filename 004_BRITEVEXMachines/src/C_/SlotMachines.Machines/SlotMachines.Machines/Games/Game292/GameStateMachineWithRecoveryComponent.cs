/*
 * Makes the game-state-machine component build the recovery variant of the free-fall state
 * machine. CreateGameStateMachine returns a GameStateMachineWithRecovery over SpinResponseEx,
 * driven by the root scene's frame pulse, with this component as its spin requestor. The
 * constructor only forwards its dependencies to the base component.
 */
using Evtero;
using ReelsEngine.BaseGame.StateMachine;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Shared.Common;

namespace BRITEVEX.Machines.Slots.FreeFallSlot.Components
{
    internal class GameStateMachineWithRecoveryComponent : GameStateMachineComponent
    {
        public GameStateMachineWithRecoveryComponent(
            Game game,
            IGameApi gameApi,
            BetManager betManager,
            ExecutionStrategies executionStrategies,
            MachinesExecutionStrategies machinesExecutionStrategies,
            StartBonusGameComponent startBonusGameComponent,
            MachinesEventAggregator machinesEventAggregator) : base(game, gameApi, betManager, executionStrategies,
                machinesExecutionStrategies, startBonusGameComponent, machinesEventAggregator)
        {
        }
        protected override GameStateMachine<SpinResponseEx> CreateGameStateMachine()
        {
            return new GameStateMachineWithRecovery<SpinResponseEx>(Game, GameEnvironment.RootScene.FramePulse, this);
        }
    }
}
