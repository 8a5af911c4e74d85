/*
 * Big-win popup loaded from its scene resource. WithDust runs a ShowDustCommand on the popup's
 * scene and returns the popup, so a factory can return the call's result directly.
 */
using ContentSystem.Scenes;

using Evtero.Content;
using Evtero.Scene.V3;

using SYDENOR.Common.UI;

using BRITEVEX.CommonViews.Items;
using BRITEVEX.Machines.UI.Popups.MegaWin;

namespace BRITEVEX.Machines.GameMode.Games.Game10289.Slot.Popups
{
	[SceneResource(SceneFolder.Popups + "MegaWin/sceneBigWinPopup@.object", ScreenConstructor.Hardware,
			SceneVersion.Max)]
	public class GameModeOzBigWinPopup : MegaWinPopupWithScale
	{
		public GameModeOzBigWinPopup(ContainerNode rootSceneObject, Navigator navigator,
				IHierarchicContentManager contentManager)
			: base(rootSceneObject, navigator, contentManager)
		{
		}

		public GameModeOzBigWinPopup WithDust()
		{
			new ShowDustCommand(_sceneObject).Execute();

			return this;
		}
	}
}
