/*
 * Start-of-free-spins popup for the sticky mode; it only binds the base popup to the scene
 * resource named in its attribute.
 */
using Evtero.Scene;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups;

namespace BRITEVEX.Machines.Slots.Games.Game314.BrewfestPopups
{
    [MachinesSceneResource("popups/start_freespins/sticky/scene.object")]
    internal class StickyBeerStartFreeSpinPopup : StartFreeSpinPopup
    {
        public StickyBeerStartFreeSpinPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
        }
    }
}
