/*
 * Binds EndFreespinsWinPopup to the freespins/win scene resource and takes all of its behaviour
 * from PartitionedEndFreespinsPopup unchanged.
 */
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Games.Game339.Popups
{
    [MachinesSceneResource("popups/freespins/win/scene.object")]
    internal class EndFreespinsWinPopup : PartitionedEndFreespinsPopup
    {
        public EndFreespinsWinPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
        }
    }
}
