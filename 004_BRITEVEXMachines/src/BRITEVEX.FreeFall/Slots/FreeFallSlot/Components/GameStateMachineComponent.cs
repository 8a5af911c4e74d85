/*
 * Specializes the shared slot state-machine component for this slot. It builds a
 * FreeFallGameStateMachine in place of the base machine, and on stop it ends any transition
 * animation into Respin that is still playing. The constructor passes every dependency to the base
 * and keeps its own reference to the Game, which the factory method needs when it creates the
 * machine.
 */
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.FreeFallSlot.Transitions;
using BRITEVEX.Shared.Common;
using Evtero;
using ReelsEngine.BaseGame.StateMachine;

namespace BRITEVEX.Machines.Slots.FreeFallSlot.Components
{
    internal class GameStateMachineComponent : Machines.Slots.Components.GameStateMachineComponent
    {
        protected readonly Game Game;

        public GameStateMachineComponent(Game game, IGameApi gameApi, BetManager betManager, ExecutionStrategies executionStrategies, MachinesExecutionStrategies machinesExecutionStrategies, StartBonusGameComponent startBonusGameComponent, MachinesEventAggregator machinesEventAggregator)
            : base(game, gameApi, betManager, executionStrategies, machinesExecutionStrategies, startBonusGameComponent, machinesEventAggregator)
        {
            Game = game;
        }

        protected override GameStateMachine<SpinResponseEx> CreateGameStateMachine()
        {
            // The root scene's frame pulse drives the machine, and this component is passed as its
            // ISpinRequestor, so spin requests made by the machine come back here.
            return new FreeFallGameStateMachine<SpinResponseEx>(Game, GameEnvironment.RootScene.FramePulse, this);
        }

        protected override void DoStop()
        {
            // StateMachine is expected to be the FreeFall machine created by
            // CreateGameStateMachine. The as-cast yields null for any other type.
            var stateMachine = StateMachine as FreeFallGameStateMachine<SpinResponseEx>;

            // Each of the three checks skips a transition whose animation was never set or has
            // already finished, so End is called only on an animation that is still running.
            if (stateMachine.RegularSpinToRespin.Animation != null && !stateMachine.RegularSpinToRespin.Animation.IsDone)
            {
                stateMachine.RegularSpinToRespin.Animation.End();
            }

            if (stateMachine.FreeSpinToRespin.Animation != null && !stateMachine.FreeSpinToRespin.Animation.IsDone)
            {
                stateMachine.FreeSpinToRespin.Animation.End();
            }

            if (stateMachine.GiftSpinToRespin.Animation != null && !stateMachine.GiftSpinToRespin.Animation.IsDone)
            {
                stateMachine.GiftSpinToRespin.Animation.End();
            }
        }
    }
}
