/*
 * Keeps the multiplier display in step with the respin feature by posting named events to the
 * state machine of the multiplayer_cont scene object. When the game initialises, it shows the
 * state for the current response. When any of the four respin exit transitions is triggered, it
 * shows the previous response. When that transition finishes, it shows the previous response again
 * if the current one is collapsing, and otherwise the current one.
 */
using System.Linq;
using Evtero;
using Evtero.Events;
using Evtero.Scene;
using Evtero.States;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.FreeFallSlot;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.Slots.Games.Game298
{
    internal class CrystalSpellsProgressComponent : SlotComponentBase
    {
        private FreeFallGameStateMachine<SpinResponseEx> _jsm;

        private SceneObject _multiplier;

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _multiplier = GameEnvironment.RootScene.BFSearch<SceneObject>((FastString)"multiplayer_cont");
            _jsm = StateMachine as FreeFallGameStateMachine<SpinResponseEx>;

        }

        protected override void OnStart()
        {
            base.OnStart();

            StateMachine.InitGame.Entered += CheckCurrentResponse;

			_jsm.RespinToRegularSpin.Triggered += OnBangAnimationTriggered;
			_jsm.RespinToStop.Triggered += OnBangAnimationTriggered;
            _jsm.RespinToFreeSpin.Triggered += OnBangAnimationTriggered;
            _jsm.RespinToGiftSpin.Triggered += OnBangAnimationTriggered;

			_jsm.RespinToRegularSpin.Finished += OnBangAnimationFinished;
			_jsm.RespinToStop.Finished += OnBangAnimationFinished;
            _jsm.RespinToFreeSpin.Finished += OnBangAnimationFinished;
            _jsm.RespinToGiftSpin.Finished += OnBangAnimationFinished;
		}

        protected override void OnStop()
        {
            base.OnStop();

            StateMachine.InitGame.Entered -= CheckCurrentResponse;

            _jsm.RespinToRegularSpin.Triggered -= OnBangAnimationTriggered;
            _jsm.RespinToStop.Triggered -= OnBangAnimationTriggered;
            _jsm.RespinToFreeSpin.Triggered -= OnBangAnimationTriggered;
            _jsm.RespinToGiftSpin.Triggered -= OnBangAnimationTriggered;

            _jsm.RespinToRegularSpin.Finished -= OnBangAnimationFinished;
            _jsm.RespinToStop.Finished -= OnBangAnimationFinished;
            _jsm.RespinToFreeSpin.Finished -= OnBangAnimationFinished;
            _jsm.RespinToGiftSpin.Finished -= OnBangAnimationFinished;
        }

        private void CheckCurrentResponse()
        {
            ChangeState(_jsm.Respin.CurrentResponse);

            // The count check guards the read of ActiveStates[0] when nothing is active yet.
            if (_multiplier.StateMachine.ActiveStates != null && _multiplier.StateMachine.ActiveStates.Count > 0)
            {
                // Ending the enter action of the active state shows the restored state straight
                // away, without waiting for its enter animation.
                _multiplier.StateMachine.ActiveStates[0].EnterAction.End();
            }

		}

        /// <summary>
        /// The Event argument is not read; only the previous response matters here.
        /// </summary>
        private void OnBangAnimationTriggered(Event @event)
        {
            ChangeState(_jsm.Respin.PreviousResponse);
        }

		private void OnBangAnimationFinished()
		{
			ChangeState(_jsm.Respin.CurrentResponse.IsCollapsing ? _jsm.Respin.PreviousResponse : _jsm.Respin.CurrentResponse);
		}

		private void ChangeState(SpinResponseEx responce)
		{
			// A collapsing response lights the item of its active progressive state, and such a
			// state must exist or First throws. Progress 3, for example, posts item_2_on. Any
			// response that is not collapsing posts default.
			if (responce.IsCollapsing)
			{
				var fsd = responce.ProgressiveStates.First(p => p.isActive);
				PostEvent(string.Format("item_{0}_on", fsd.currentProgress - 1));
			}
			else
			{
				PostEvent("default");
			}
		}

        private void PostEvent(string name)
        {
            _multiplier.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make(name)));
        }
    }
}
