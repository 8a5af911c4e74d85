/*
 * End free spin popup reused as the progress panel finish popup, loaded from the scene resource
 * path given in the attribute.
 */
using Evtero.Scene;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups;

namespace BRITEVEX.Machines.Slots.Components.ProgressPanel
{
    [MachinesSceneResource("popups/progressbar/finish/scene.object")]
    internal class ProgressPanelFinishPopup : EndFreeSpinPopup
    {
        public ProgressPanelFinishPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
        }
    }
}
