/*
 * Binds the big-win video popup to its scene resource and adds no behaviour beyond
 * MegaWinWithVideoPopupBase.
 */
using Evtero.Scene;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.UI.Popups.MegaWin;
using BRITEVEX.Shared;

namespace BRITEVEX.Machines.Slots.Games.Game282.MegaWin
{
    /// <summary>
    /// This scene file is loaded whenever a BigWinPopup is built.
    /// </summary>
    [SceneResourceAttribute("Popups/MegaWin/sceneElvisBigWinWithVideoPopup@.object", ScreenConstructor.Normal)]
    public class BigWinPopup : MegaWinWithVideoPopupBase
    {
        public BigWinPopup(SceneObject rootSceneObject, Navigator navigator)
            : base(rootSceneObject, navigator)
        {
        }
    }
}
