/*
 * Ties RiverBoatStartFreespinWelcomeWildPopup to the freespins_golden_ship scene resource. Its
 * start buttons, freespin count text and closing logic all come from
 * PartitionedStartFreespinsPopup.
 */
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Games.Game339.Popups
{
    [MachinesSceneResource("popups/freespins_golden_ship/scene.object")]
    internal class RiverBoatStartFreespinWelcomeWildPopup : PartitionedStartFreespinsPopup
    {
        public RiverBoatStartFreespinWelcomeWildPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
        }
    }
}
