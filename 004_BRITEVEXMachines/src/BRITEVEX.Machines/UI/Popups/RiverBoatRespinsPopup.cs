/*
 * Binds RiverBoatRespinsPopup to the freespins/rettriger scene resource and takes all start-popup
 * behaviour from PartitionedStartFreespinsPopup.
 */
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Games.Game339.Popups
{
    [MachinesSceneResource("popups/freespins/rettriger/scene.object")]
    internal class RiverBoatRespinsPopup : PartitionedStartFreespinsPopup
    {
        public RiverBoatRespinsPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            
        }
    }
}
