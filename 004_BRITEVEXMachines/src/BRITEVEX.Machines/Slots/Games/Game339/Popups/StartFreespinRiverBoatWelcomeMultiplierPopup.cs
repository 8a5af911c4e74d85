/*
 * Ties RiverBoatStartFreespinWelcomeMultiplierPopup to the freespins_dice scene resource. Its
 * start buttons, freespin count text and closing logic all come from
 * PartitionedStartFreespinsPopup.
 */
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Games.Game339.Popups
{
    [MachinesSceneResource("popups/freespins_dice/scene.object")]
    internal class RiverBoatStartFreespinWelcomeMultiplierPopup : PartitionedStartFreespinsPopup
    {
        public RiverBoatStartFreespinWelcomeMultiplierPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
        }
    }
}
