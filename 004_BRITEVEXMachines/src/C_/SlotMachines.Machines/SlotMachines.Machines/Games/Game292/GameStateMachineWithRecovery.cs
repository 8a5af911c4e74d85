/*
 * Adds one transition to the free-fall state machine. After the base transitions are created, an
 * EndFreeSpinToRespinRecovery built from RespinRecovery and ResponseHolder is attached to the
 * EndOfFreeSpins state. The property keeps that transition reachable, and it is set only in
 * CreateTransitions.
 */
using Evtero;
using ReelsEngine.BaseGame.StateMachine;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.FreeFallSlot.Transitions;

namespace BRITEVEX.Machines.Slots.FreeFallSlot
{
    class GameStateMachineWithRecovery<TResponse> : FreeFallGameStateMachine<TResponse> where TResponse : SpinResponseEx
    {
        public EndFreeSpinToRespinRecovery<TResponse> EndFreeSpinToRespinRecovery { get; private set; }

        public GameStateMachineWithRecovery(
            Game game,
            IFramePulse pulse,
            ISpinRequestor<TResponse> spinRequestor) : base(game, pulse, spinRequestor)
        {
        }

        protected override void CreateTransitions()
        {
            base.CreateTransitions();

            EndFreeSpinToRespinRecovery = new EndFreeSpinToRespinRecovery<TResponse>(RespinRecovery, ResponseHolder);

            EndOfFreeSpins.AddTransition(EndFreeSpinToRespinRecovery);
        }
    }
}
