/*
 * Popup closed by one button, found by asset id with btn_start as the default. StartAnimation
 * posts the show event to the scene's control node and subscribes to the button. The first click
 * unsubscribes, returns the control node to its default state and closes the popup without a
 * result.
 */
using Evtero;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Common;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Contracts;

namespace BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Common {
	[MachinesSceneResource]
	public class SimpleButtonPopup : DefaultShowPopupBase {
		protected readonly ButtonNode buttonNode;
		
		/// <summary>
		/// Protected, so only subclasses call it directly, and they may pass another button id.
		/// </summary>
		protected SimpleButtonPopup(ContainerNode rootSceneObject, IHierarchicContentManager contentManager, string buttonAssetId = "btn_start") : base(rootSceneObject, contentManager) {
			buttonNode = _sceneObject.BfSearch<ButtonNode>(buttonAssetId);
		}

		public override void StartAnimation(IShowPopupEventInfo showPopupEventInfo) {
			_sceneObject.FindByControl().PostStateMachineEvent("show");
			buttonNode.Clicked += Closing;
		}
		
		protected ButtonNode GetButton() {
			return buttonNode;
		}
		
		protected virtual void Closing() {
			buttonNode.Clicked -= Closing;
			_sceneObject.FindByControl().ToState("default");
			DoClose(Unit.Nothing);
		}
	}
}
