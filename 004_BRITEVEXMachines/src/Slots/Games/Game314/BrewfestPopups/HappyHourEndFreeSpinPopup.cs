/*
 * End-of-free-spins popup bound to the happy-hour scene resource; all of its behavior comes from
 * EndFreeSpinPopup.
 */
using Evtero;
using Evtero.Scene;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups;

namespace BRITEVEX.Machines.Slots.Games.Game314.BrewfestPopups
{
    [MachinesSceneResource("popups/freespins/happyhour/scene.object")]
    internal class HappyHourEndFreeSpinPopup : EndFreeSpinPopup
    {
        public HappyHourEndFreeSpinPopup(SceneObject rootSceneObject)
            : base(rootSceneObject)
        {
        }
    }
}
