/*
 * Plays the win emotion once a respin hands control to another state. On start the component
 * subscribes to the Finished event of each of the four respin exit transitions, and on stop it
 * removes those handlers. Every handler passes the win amount of the respin state's current
 * response to the base class Play.
 */
using Evtero;
using Evtero.States;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.FreeFallSlot.Components
{
    class FreeFallEmotionsComponent : EmotionsGameComponent
    {
        private FreeFallGameStateMachine<SpinResponseEx> _ffsm;

        public FreeFallEmotionsComponent(Game game, BetManager betManager) : base(game, betManager)
        { }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _ffsm = StateMachine as FreeFallGameStateMachine<SpinResponseEx>;
        }

        protected override void OnStart()
        {
            base.OnStart();

            // One handler serves all four exits, so the emotion plays after the respin animation
            // whether play goes back to regular spins, stops, or enters free or gift spins.
            _ffsm.RespinToRegularSpin.Finished += OnRespinAnimationFinished;
            _ffsm.RespinToStop.Finished += OnRespinAnimationFinished;
            _ffsm.RespinToFreeSpin.Finished += OnRespinAnimationFinished;
            _ffsm.RespinToGiftSpin.Finished += OnRespinAnimationFinished;
        }


        protected override void OnStop()
        {
            base.OnStop();

            _ffsm.RespinToRegularSpin.Finished -= OnRespinAnimationFinished;
            _ffsm.RespinToStop.Finished -= OnRespinAnimationFinished;
            _ffsm.RespinToFreeSpin.Finished -= OnRespinAnimationFinished;
            _ffsm.RespinToGiftSpin.Finished -= OnRespinAnimationFinished;
        }

        private void OnRespinAnimationFinished()
        {
            Play(_ffsm.Respin.CurrentResponse.WinAmount);
        }
    }
}
