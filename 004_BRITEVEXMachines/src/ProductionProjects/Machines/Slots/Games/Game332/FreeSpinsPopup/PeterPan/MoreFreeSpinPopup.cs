/*
 * Start-free-spin popup bound to the more_freespins scene resource, adding no behaviour beyond
 * StartFreeSpinPopup.
 */
using Evtero;
using Evtero.Scene;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups;

namespace BRITEVEX.Machines.Slots.Games.Game332.FreeSpins
{
    [MachinesSceneResource("popups/more_freespins/scene.object")]
    internal class MoreFreeSpinPopup : StartFreeSpinPopup
    {
        public MoreFreeSpinPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
        }
    }
}
