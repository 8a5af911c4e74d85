/*
 * Ties RiverBoatStartFresspinsWithMultiplayerPopup to the start_freespins/dice scene resource. Its
 * start buttons, freespin count text and closing logic all come from
 * PartitionedStartFreespinsPopup.
 */
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Games.Game339.Popups
{
    [MachinesSceneResource("popups/start_freespins/dice/scene.object")]
    internal class RiverBoatStartFresspinsWithMultiplayerPopup : PartitionedStartFreespinsPopup
    {
        public RiverBoatStartFresspinsWithMultiplayerPopup(SceneObject rootSceneObject)
            : base(rootSceneObject)
        {
        }
    }
}
