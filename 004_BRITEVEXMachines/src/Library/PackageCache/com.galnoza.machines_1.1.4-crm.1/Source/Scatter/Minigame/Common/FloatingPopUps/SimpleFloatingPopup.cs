/*
 * Plays a popup through its scene state machine. StartAnimation posts the show state. The popup
 * then closes on a click of the back-to-game button, or, if the scene has no such button, when the
 * show state's enter action finishes. Closing plays the hide state and closes when it ends;
 * without a hide state it resets to default and closes at once. Each handler unsubscribes itself,
 * so one start leads to one close.
 */
using Evtero;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Fsm;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Contracts;
using BRITEVEX.Machines.UI;

namespace BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Common {
	[MachinesSceneResource]
	public class SimpleFloatingPopup : DefaultShowPopupBase {
		private readonly AbstractState _showState;
		private readonly AbstractState _hideState;
		private readonly ButtonNode _btnBackToGame;

		public SimpleFloatingPopup(ContainerNode rootSceneObject, IHierarchicContentManager contentManager) : base(
			rootSceneObject, contentManager) {
			_showState = _sceneObject.StateMachine.FindStateById("show");
			_hideState = _sceneObject.StateMachine.FindStateById("hide");
			_btnBackToGame = _sceneObject.BfSearch<ButtonNode>("btn_backToGame");
			// Subscribed once in the constructor, so any played hide state closes the popup, and
			// after one close the subscription is gone.
			SubscribeToHideState();
		}

		public override void StartAnimation(IShowPopupEventInfo showPopupEventInfo) {
			if (_btnBackToGame != null) {
				_btnBackToGame.Clicked += OnClicked;
			}
			else {
				_showState.EnterAction.Done += OnEnterActionDone;
			}

			// Posted after subscribing, so a show that ends at once still triggers closing.
			_sceneObject.PostStateMachineEvent(GetAnimationState());
		}

		protected virtual string GetAnimationState() {
			return "show";
		}

		protected virtual void Closing() {
			if (_hideState != null) {
				_sceneObject.PostStateMachineEvent("hide");
				return;
			}

			_sceneObject.PostStateMachineEvent("default");
			DoClose(Unit.Nothing);
		}

		private void SubscribeToHideState() {
			if (_hideState != null) {
				_hideState.EnterAction.Done += OnDonePlayHideState;
			}
		}

		private void OnDonePlayHideState() {
			_hideState.EnterAction.Done -= OnDonePlayHideState;
			DoClose(Unit.Nothing);
		}

		private void OnClicked() {
			_btnBackToGame.Clicked -= OnClicked;
			Closing();
		}

		private void OnEnterActionDone() {
			_showState.EnterAction.Done -= OnEnterActionDone;
			Closing();
		}
	}
}
