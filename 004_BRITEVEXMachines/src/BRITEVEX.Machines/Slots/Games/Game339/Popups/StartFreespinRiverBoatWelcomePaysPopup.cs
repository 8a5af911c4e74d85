/*
 * Ties RiverBoatStartFreespinWelcomePaysPopup to the freespins_diamond scene resource. Its start
 * buttons, freespin count text and closing logic all come from PartitionedStartFreespinsPopup.
 */
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Games.Game339.Popups
{
    [MachinesSceneResource("popups/freespins_diamond/scene.object")]
    internal class RiverBoatStartFreespinWelcomePaysPopup : PartitionedStartFreespinsPopup
    {
        public RiverBoatStartFreespinWelcomePaysPopup(SceneObject rootSceneObject)
            : base(rootSceneObject)
        {
        }
    }
}
