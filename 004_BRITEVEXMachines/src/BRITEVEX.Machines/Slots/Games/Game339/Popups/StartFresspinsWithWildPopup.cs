/*
 * Ties RiverBoatStartFresspinsWithWildPopup to the start_freespins/randomWild scene resource. Its
 * start buttons, freespin count text and closing logic all come from
 * PartitionedStartFreespinsPopup.
 */
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Games.Game339.Popups
{
    [MachinesSceneResource("popups/start_freespins/randomWild/scene.object")]
    internal class RiverBoatStartFresspinsWithWildPopup : PartitionedStartFreespinsPopup
    {
        public RiverBoatStartFresspinsWithWildPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
        }
    }
}
