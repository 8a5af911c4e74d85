/*
 * Popup loaded from the freespins scene resource that reports whether sharing was requested. The
 * constructor looks up the back button, share checkbox and total win text by id. Clicking back
 * closes the popup with a result chosen from the checkbox. SetScatterPage and WithTotalWinText
 * adjust the scene and return the popup, so they can be chained before it is shown.
 */
namespace BRITEVEX.Machines.Slots.Games.Game309.Slot
{
	using Evtero.Components.Extensions.Nodes;
	using Evtero.Ext;
	using Evtero.Renderers;
	using Evtero.Scene.V3;
	using Evtero.Scene.V3.Widgets;

	using SYDENOR.Common.UI;

	using BRITEVEX.CommonViews.Contracts;
	using BRITEVEX.Machines.UI;

	[MachinesSceneResource("slot/popups/freespins/scene.object")]
	public class ExternalScatterPopup: PopupV3<SharingPopupResult>
	{
		private readonly ButtonNode _back;

		private readonly CheckBoxNode _share;

		private readonly BitmapTextNode _totalWin;

		#region Constructors and Destructors

		public ExternalScatterPopup(ContainerNode rootSceneObject, Evtero.Content.IHierarchicContentManager contentManager)
			: base(rootSceneObject, contentManager)
		{
			_back = _sceneObject.FindById<ButtonNode>("back_to_game");
		  _share = _sceneObject.FindById<CheckBoxNode>("share");

		  _totalWin = _sceneObject.FindById<BitmapTextNode>("total_win_text");

		  _back.Clicked += () =>
			{
				// For example, if the share box is checked when back is clicked, the popup closes
				// with OpenSharePopup; if it is unchecked, it closes with None.
				SharingPopupResult share = _share.Checked ? SharingPopupResult.OpenSharePopup : SharingPopupResult.None;
				DoClose(share);
			};
		}

		public ExternalScatterPopup SetScatterPage()
		{
			// Each of the three nodes is optional; a node that is missing or has no state machine
			// is skipped without error.
			var shareStates = _sceneObject.BfSearch<ControlNode>("share_states");

			if (shareStates != null && shareStates.StateMachine != null)
			{
				shareStates.PostStateMachineEvent("scatter");
			}

			var buttons = _sceneObject.BfSearch<ControlNode>("button_container");

			if (buttons != null && buttons.StateMachine != null)
			{
				buttons.PostStateMachineEvent("scatter");
			}

			var pages = _sceneObject.BfSearch<ControlNode>("pages");

			if (pages != null && pages.StateMachine != null)
			{
				pages.PostStateMachineEvent("scatter");
			}

			return this;
		}


		public ExternalScatterPopup WithTotalWinText(string totalWinText)
		{
			_totalWin.TextLineRenderer.Text = totalWinText;

			return this;
		}

		#endregion
	}
}
