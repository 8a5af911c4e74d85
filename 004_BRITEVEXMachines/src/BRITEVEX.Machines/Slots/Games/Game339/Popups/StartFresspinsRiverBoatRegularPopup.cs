/*
 * Ties RiverBoatStartFresspinsRegularPopup to the start_freespins/regular scene resource. Its
 * start buttons, freespin count text and closing logic all come from
 * PartitionedStartFreespinsPopup.
 */
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Games.Game339.Popups
{
    [MachinesSceneResource("popups/start_freespins/regular/scene.object")]
    internal class RiverBoatStartFresspinsRegularPopup : PartitionedStartFreespinsPopup
    {
        public RiverBoatStartFresspinsRegularPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
        }
    }
}
