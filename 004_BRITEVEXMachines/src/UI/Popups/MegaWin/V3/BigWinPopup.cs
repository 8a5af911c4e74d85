using ContentSystem.Scenes;
using Evtero.Content;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;
using BRITEVEX.CommonViews.Items;

namespace BRITEVEX.Machines.UI.Popups.MegaWin.V3
{
	/// <summary>
	/// The default big win popup of the V3 machines (DefaultMegaWinPopupFactory's V3 form): the older BigWinPopup's scene
	/// read as V3 nodes, its "Dust" shown on a big win with dust.
	/// </summary>
	[SceneResource(SceneFolder.Popups + "MegaWin/sceneBigWinPopup@.object", ScreenConstructor.Hardware, SceneVersion.Max)]
	public class BigWinPopup : MegaWinPopupBase
	{
		public BigWinPopup(ContainerNode rootSceneObject, Navigator navigator, IHierarchicContentManager contentManager)
			: base(rootSceneObject, navigator, contentManager)
		{
		}

		public BigWinPopup WithDust()
		{
			new ShowDustCommand(_sceneObject).Execute();
			return this;
		}
	}
}
