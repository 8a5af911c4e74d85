/*
 * Start-of-free-spins popup bound to the happy-hour scene resource; the start popup component
 * creates it for happy-hour rounds.
 */
using Evtero;
using Evtero.Scene;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups;

namespace BRITEVEX.Machines.Slots.Games.Game314.BrewfestPopups
{
    [MachinesSceneResource("popups/start_freespins/happyhour/scene.object")]
    internal class HappyHourStartFreeSpinPopup : StartFreeSpinPopup
    {
        public HappyHourStartFreeSpinPopup(SceneObject rootSceneObject)
            : base(rootSceneObject)
        {
        }
    }
}
