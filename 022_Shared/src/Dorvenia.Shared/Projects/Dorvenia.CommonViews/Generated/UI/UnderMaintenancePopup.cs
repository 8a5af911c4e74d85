/*
 * Shows a maintenance notice scene with a title, two single-line texts and an OK button, and
 * closes with a Unit result that carries no data. InitializeComponents looks up the nodes, the
 * constructor labels and wires the OK and close buttons, and WithTitle and WithText fill texts as
 * a chain. The OK button closes with Unit.Nothing, so the caller learns only that the popup ended.
 */
using ContentSystem.Scenes;
using Evtero;
using Evtero.Content;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.CommonViews.Init;
using ContentSystem.Scenes.Impl;
using Evtero.Components;
using Evtero.Content.Serialization;
using Evtero.Ext;
using Evtero.Renderers.Aspects;
using Evtero.Scene;
using Evtero.Scene.V3.Blending;
using Evtero.Scene.V3.CameraNodes;
using Evtero.Scene.V3.Constraints;
using Evtero.Scene.V3.Constraints.Impl;
using Evtero.Scene.V3.Effects.Blending;
using Evtero.Scene.V3.Monitoring;
using Evtero.Scene.V3.Monitoring.Impl;
using Evtero.Scene.V3.Observers;
using Evtero.Scene.V3.PointerTrackers;
using Evtero.Scene.V3.PointerTrackers.Impl;
using Evtero.Scene.V3.Primitives;
using Evtero.Scene.V3.RectangleShapes;
using Evtero.Scene.V3.Renderers;
using Evtero.Scene.V3.Sizers;
using Evtero.Scene.V3.Text.Editor;
using Evtero.Scene.V3.Text.Editor.Impl;

using XLog;

namespace BRITEVEX.CommonViews.Popups
{
	[SceneResource("Popups/Maintenance/sceneUnderMaintenancePopup@.object", ScreenConstructor.SharedCM, SceneVersion.v_1)]
	public class UnderMaintenancePopup : PopupV3<Unit>
	{
		public ButtonNode _closeBtn;
		public ButtonNode _okButton;
		public BitmapTextNode _line2Txt;
		public BitmapTextNode _line1Txt;
		public BitmapTextNode _titleTxt;
		public BitmapTextNode _btnName;

		/// <summary>
		/// Relies on InitializeComponents having assigned _closeBtn, _btnName and _okButton before
		/// this body runs. The OK label comes from the resources, while title and lines are left to
		/// WithTitle and WithText.
		/// </summary>
		public UnderMaintenancePopup(ContainerNode node, IHierarchicContentManager contentManager, ICommonTextResources textResources) : base(node, contentManager)
		{
			HandleCloseButton(_closeBtn);

			_btnName.TextLineRenderer.Text = textResources.OkButtonTxt;
			_okButton.Clicked += () => DoClose(Unit.Nothing);
		}

		/// <summary>
		/// The two lines go to separate single-line nodes, so callers split the message themselves
		/// rather than passing one string with a break.
		/// </summary>
		public UnderMaintenancePopup WithText(string line1, string line2)
		{
			_line1Txt.TextLineRenderer.Text = line1;
			_line2Txt.TextLineRenderer.Text = line2;
			return this;
		}

		public UnderMaintenancePopup WithTitle(string title)
		{
			_titleTxt.TextLineRenderer.Text = title;
			return this;
		}

		/// <summary>
		/// Each wrapper posts a named event to a button's state machine; the strings must match
		/// events defined in the scene.
		/// </summary>
		public void CloseBtn_NoSoundHover()
		{
			_closeBtn.PostStateMachineEvent("noSoundHover");
		}
		public void CloseBtn_YesSoundHover()
		{
			_closeBtn.PostStateMachineEvent("yesSoundHover");
		}
		public void CloseBtn_Up()
		{
			_closeBtn.PostStateMachineEvent("up");
		}


		public void OkButton_NoSoundHover()
		{
			_okButton.PostStateMachineEvent("noSoundHover");
		}
		public void OkButton_YesSoundHover()
		{
			_okButton.PostStateMachineEvent("yesSoundHover");
		}
		public void OkButton_Up()
		{
			_okButton.PostStateMachineEvent("up");
		}

		protected override void InitializeComponents()
		{
			// _okButton is assigned before _btnName because the label is searched inside it; the
			// other nodes are searched from the scene root.
			_closeBtn = _sceneObject.FindById<ButtonNode>("CloseBtn");
			_okButton = _sceneObject.FindById<ButtonNode>("OkButton");
			_line2Txt = _sceneObject.FindById<BitmapTextNode>("Line2Txt");
			_line1Txt = _sceneObject.FindById<BitmapTextNode>("Line1Txt");
			_titleTxt = _sceneObject.FindById<BitmapTextNode>("TitleTxt");
			_btnName = _okButton.FindById<BitmapTextNode>("BtnName");

			base.InitializeComponents();
		}
	}
}
