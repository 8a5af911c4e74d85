/*
 * Declares the two Love Boat video win popups, BigWinPopup and MegaWinPopup. Each binds through
 * SceneResource to its own scene for the 1080x1920 mobile screen and otherwise only forwards to
 * MegaWinWithVideoPopupBase, which adds the video and the close behaviour.
 */
using Autofac;
using SYDENOR.Common.Events.Types;
using SYDENOR.Common.UI;
using Evtero;
using Evtero.Ext;
using Evtero.Events;
using Evtero.Scene;
using BRITEVEX.Shared;
using BRITEVEX.Machines.Controllers.Popups.MegaWin;
using BRITEVEX.Machines.UI.Popups.MegaWin;

namespace BRITEVEX.Machines.Slots.Games.Game276.MegaWin
{
	[SceneResource(
		"Popups/MegaWin/sceneLoveBoatBigWinWithVideoPopup@.object",
		ScreenConstructor.Mobile1080x1920
	)]
	public class BigWinPopup : MegaWinWithVideoPopupBase
	{
		public BigWinPopup(
			SceneObject rootSceneObject,
			Navigator navigator
		) : base(rootSceneObject, navigator)
		{
		}
	}

	[SceneResource(
		"Popups/MegaWin/sceneLoveBoatMegaWinWithVideoPopup@.object",
		ScreenConstructor.Mobile1080x1920
	)]
	public class MegaWinPopup : MegaWinWithVideoPopupBase
	{
		public MegaWinPopup(
			SceneObject rootSceneObject,
			Navigator navigator
		) : base(rootSceneObject, navigator)
		{
		}
	}
}
