/*
 * Binds EndFreespinsLoosePopup to the freespins/loose scene resource and takes all of its
 * behaviour from PartitionedEndFreespinsPopup unchanged.
 */
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Games.Game339.Popups
{
    [MachinesSceneResource("popups/freespins/loose/scene.object")]
    internal class EndFreespinsLoosePopup : PartitionedEndFreespinsPopup
    {
        public EndFreespinsLoosePopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
        }
    }
}
