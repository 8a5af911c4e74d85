/*
 * Big-win variant of the V3 mega-win popup, bound by its attribute to its own scene file. WithDust
 * runs a dust command on the scene object and returns the popup, so the call can be chained after
 * creation.
 */
using ContentSystem.Scenes;
using Evtero.Content;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;
using BRITEVEX.CommonViews.Items;

namespace BRITEVEX.Machines.UI.Popups.MegaWin.V3
{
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
