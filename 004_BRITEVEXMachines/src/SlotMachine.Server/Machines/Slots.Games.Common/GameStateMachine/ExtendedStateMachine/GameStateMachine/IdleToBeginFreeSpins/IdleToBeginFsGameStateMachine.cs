/*
 * Extends the game state machine with one extra transition out of Idle: IdleToBeginFreeSpin, which
 * targets BeginFreeSpins and shares the machine's ResponseHolder. It is built after
 * base.CreateTransitions, which must already have set up Idle, BeginFreeSpins and ResponseHolder.
 * The property exposes the transition to callers.
 */
using Evtero;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Events;
using ReelsEngine.BaseGame.StateMachine.States;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Contracts;

namespace BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.GameStateMachine.IdleToBeginFreeSpins
{
    public class IdleToBeginFsGameStateMachine<TResponse> : ExtendedGameStateMachine<TResponse>
        where TResponse : SpinResponseEx
    {
        /// <summary>
        /// Null until CreateTransitions has run.
        /// </summary>
        public IdleToBeginFreeSpin<TResponse> IdleToBeginFreeSpin { get; private set; }

        public IdleToBeginFsGameStateMachine(Game game, IFramePulse pulse, ISpinRequestor<TResponse> spinRequestor,
            IFeatureAvailabilityByIdProvider featureAvailabilityByIdProvider) :
            base(game, pulse, spinRequestor, featureAvailabilityByIdProvider) { }

        protected override void CreateTransitions()
        {
            base.CreateTransitions();

            IdleToBeginFreeSpin = CreateIdleToBeginFreeSpin();

            Idle.AddTransition(IdleToBeginFreeSpin);
        }

        private IdleToBeginFreeSpin<TResponse> CreateIdleToBeginFreeSpin()
        {
            return new IdleToBeginFreeSpin<TResponse>(BeginFreeSpins, ResponseHolder);
        }
    }
}
