/*
 * Plugs the respins state machine into the game-state component by overriding its factory and
 * keeping the created machine in RespinStateMachine. The component passes itself as the spin
 * requestor, so it implements ISpinRequestor<SpinResponseEx>.
 */
using Evtero;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Shared.Common;

namespace BRITEVEX.Machines.Slots.RespinsSlot
{
    internal class RespinsGameStateMachineComponent : GameStateMachineComponent
    {
        private readonly Game _game;

        public RespinsGameStateMachineComponent(Game game, IGameApi gameApi, BetManager betManager, ExecutionStrategies executionStrategies, MachinesExecutionStrategies machinesExecutionStrategies, StartBonusGameComponent startBonusGameComponent, MachinesEventAggregator machinesEventAggregator)
            : base(game, gameApi, betManager, executionStrategies, machinesExecutionStrategies, startBonusGameComponent, machinesEventAggregator)
        {
            _game = game;
        }

        public RespinsGameStateMachine<SpinResponseEx> RespinStateMachine { get; private set; }

        protected override ReelsEngine.BaseGame.StateMachine.GameStateMachine<SpinResponseEx> CreateGameStateMachine()
        {
            // The assignment inside the return stores the same instance the base receives.
            // RespinStateMachine stays null until the base calls this factory.
            return RespinStateMachine = new RespinsGameStateMachine<SpinResponseEx>(_game, GameEnvironment.RootScene.FramePulse, this);
        }
    }
}
