/*
 * Mega-win popup bound to its own scene resource; all behavior comes from MegaWinPopupBase.
 */
using Evtero.Scene;
using BRITEVEX.Shared;

namespace BRITEVEX.Machines.UI.Popups.MegaWin
{
	[SYDENOR.Common.UI.SceneResource("Popups/MegaWin/sceneMegaWinPopup@.object", SYDENOR.Common.UI.ScreenConstructor.SimpleControl)]
	public class MegaWinPopup : MegaWinPopupBase
	{
		public MegaWinPopup(SceneObject rootSceneObject, Navigator navigator) : base(rootSceneObject, navigator)
		{
		}
	}
}
