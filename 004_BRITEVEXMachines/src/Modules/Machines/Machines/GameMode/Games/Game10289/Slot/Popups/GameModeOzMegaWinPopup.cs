/*
 * Mega-win popup that adds nothing to MegaWinPopupWithScale except its scene resource, so all its
 * behavior comes from that base.
 */
using ContentSystem.Scenes;

using Evtero.Content;
using Evtero.Scene.V3;

using SYDENOR.Common.UI;

using BRITEVEX.CommonViews.Items;

namespace BRITEVEX.Machines.GameMode.Games.Game10289.Slot.Popups
{
	[SceneResource(SceneFolder.Popups + "MegaWin/sceneMegaWinPopup@.object", ScreenConstructor.Hardware,
			SceneVersion.Max)]
	public class GameModeOzMegaWinPopup : MegaWinPopupWithScale
	{
		public GameModeOzMegaWinPopup(ContainerNode rootSceneObject, Navigator navigator,
				IHierarchicContentManager contentManager)
			: base(rootSceneObject, navigator, contentManager)
		{
		}
	}
}
