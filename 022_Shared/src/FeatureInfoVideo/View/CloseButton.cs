/*
 * Wraps a close-button scene object: InitializeComponents finds the node with id "CloseBtn", and
 * Button exposes it so a popup can hook its clicks.
 */
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Shared;

namespace BRITEVEX.Shared.FeatureInfoVideo.View
{
	[SceneResource("Popups/LobbyPopups/sceneCollectiblesCloseButton.object", ScreenConstructor.SharedCM)]
	public class CloseButton : UIControlV3
	{
		public ButtonNode _closeBtn;

		public CloseButton(ContainerNode rootSceneObject, IHierarchicContentManager contentManager)
			: base(rootSceneObject, contentManager)
		{
		}

		public ButtonNode Button
		{
			get { return _closeBtn; }
		}

		public void CloseBtn_Up()
		{
			_closeBtn.PostStateMachineEvent("up");
		}

		protected override void InitializeComponents()
		{
			// The node is looked up before base initialization runs; Button returns null until
			// then.
			_closeBtn = _sceneObject.FindById<ButtonNode>("CloseBtn");
			base.InitializeComponents();
		}
	}
}
