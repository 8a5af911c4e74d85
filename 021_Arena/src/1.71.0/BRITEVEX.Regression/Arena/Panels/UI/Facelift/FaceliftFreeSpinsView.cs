/*
 * Wraps the free-spins scene as a UI control. InitializeComponents resolves the "FreeSpins"
 * control node and, beneath it, two bitmap text nodes and a touch widget. The FreeSpins_* methods
 * then drive the display by posting named events to that node's state machine. FreeSpinsNode and
 * the public fields expose the resolved nodes to callers.
 */
using Evtero.Content;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using ContentSystem.Scenes;
using Evtero.Ext;

namespace BRITEVEX.Arena.Panels.UI.Facelift
{
	[SceneResource("Panels/Top/sceneFreeSpins.object", ScreenConstructor.FullScreenWithUIController, SceneVersion.v1_4_36_2)]
	[MultiSceneResource(SceneVersion.v1_4_36_2, "Panels/Top/sceneFreeSpins.object", "PRAS/StatusBar/sceneFreeSpins.object")]
	public class FaceliftFreeSpinsView : UIControlV3
	{
		public FaceliftFreeSpinsView(ContainerNode rootNode, IHierarchicContentManager contentManager) : base(rootNode, contentManager)
		{
		}

		public ControlNode FreeSpinsNode
		{
			get { return _freeSpins; }
		}

		public void FreeSpins_Default()
		{
			_freeSpins.PostStateMachineEvent("default");
		}

		public void FreeSpins_ShowElement()
		{
			_freeSpins.PostStateMachineEvent("ShowElement");
		}

		public void FreeSpins_HideElement()
		{
			_freeSpins.PostStateMachineEvent("HideElement");
		}

		protected override void InitializeComponents()
		{
			// The three lookups below search inside this node, so it must be found first; every
			// field is set before base.InitializeComponents runs.
			_freeSpins = _sceneObject.FindById<ControlNode>("FreeSpins");
			_txt_spin = _freeSpins.FindById<BitmapTextNode>("txt_spin");
			_txt_spins = _freeSpins.FindById<BitmapTextNode>("txt_spins");
			_freeSpinTouchObject = _freeSpins.FindById<WidgetNode>("FreeSpinTouchObject");

			base.InitializeComponents();
		}

		public ControlNode _freeSpins;
		public BitmapTextNode _txt_spin;
		public BitmapTextNode _txt_spins;
		public WidgetNode _freeSpinTouchObject;
	}
}
