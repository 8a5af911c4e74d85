/*
 * Plain mega-win popup: all of its behavior comes from MegaWinPopupBase, and the SceneResource
 * attribute picks the scene file it loads.
 */
using ContentSystem.Scenes;
using Evtero.Content;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;
using BRITEVEX.CommonViews.Items;

namespace BRITEVEX.Machines.UI.Popups.MegaWin.V3
{
	[SceneResource(SceneFolder.Popups + "MegaWin/sceneMegaWinPopup@.object", ScreenConstructor.Hardware, SceneVersion.Max)]
	public class MegaWinPopup : MegaWinPopupBase
	{
		public MegaWinPopup(ContainerNode rootSceneObject, Navigator navigator, IHierarchicContentManager contentManager)
			: base(rootSceneObject, navigator, contentManager)
		{
		}
	}
}
