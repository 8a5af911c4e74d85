/*
 * Ties RiverBoatStartFresspinsWithPayPopup to the start_freespins/scatterPay scene resource. Its
 * start buttons, freespin count text and closing logic all come from
 * PartitionedStartFreespinsPopup.
 */
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Games.Game339.Popups
{
    [MachinesSceneResource("popups/start_freespins/scatterPay/scene.object")]
    internal class RiverBoatStartFresspinsWithPayPopup : PartitionedStartFreespinsPopup
    {
        public RiverBoatStartFresspinsWithPayPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
        }
    }
}
