/*
 * Popup closed by a start button. StartAnimation posts the show event to the scene's control node
 * and subscribes to the button. The first click unsubscribes, sets the control node to the default
 * state and closes the popup with no result.
 */
using System;
using Evtero;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Contracts;
using BRITEVEX.Machines.UI;

namespace BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Common {
	[MachinesSceneResource]
	[Obsolete("Should use SimpleButtonPopup")]
	public class SimpleWithStartButtonPopup : DefaultShowPopupBase {
		private readonly ButtonNode _startButton;

		public SimpleWithStartButtonPopup(ContainerNode rootSceneObject, IHierarchicContentManager contentManager) : base(
			rootSceneObject, contentManager) {
			_startButton = _sceneObject.BfSearch<ButtonNode>("btn_start");
		}

		public override void StartAnimation(IShowPopupEventInfo showPopupEventInfo) {
			_sceneObject.FindByControl().PostStateMachineEvent("show");
			_startButton.Clicked += Closing;
		}

		protected virtual void Closing() {
			_startButton.Clicked -= Closing;
			// The state is set directly, not posted, before the popup closes.
			_sceneObject.FindByControl().ToState("default");
			DoClose(Unit.Nothing);
		}
	}
}
