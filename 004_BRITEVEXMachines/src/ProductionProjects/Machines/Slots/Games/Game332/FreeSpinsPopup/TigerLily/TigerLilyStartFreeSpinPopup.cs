/*
 * Start-free-spin popup bound to the lily scene resource, adding no behaviour beyond
 * StartFreeSpinPopup.
 */
using Evtero.Scene;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups;

namespace BRITEVEX.Machines.Slots.Games.Game332.FreeSpins
{
    [MachinesSceneResource("popups/lily/scene.object")]
    internal class TigerLilyStartFreeSpinPopup : StartFreeSpinPopup
    {
        public TigerLilyStartFreeSpinPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
        }
    }
}
