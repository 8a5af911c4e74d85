using Evtero.Scene;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups;

namespace BRITEVEX.Machines.Slots.Components.ProgressPanel
{
    /// <summary>
    /// The popup closing the progress-panel game: the prize pool won and its formula (pool X multiplier = win), on
    /// the end-of-free-spins layout (txt_totalWin, txt_formulaText, btn_backToGame); closes when a back button is clicked.
    /// </summary>
    [MachinesSceneResource("popups/progressbar/finish/scene.object")]
    internal class ProgressPanelFinishPopup : EndFreeSpinPopup
    {
        public ProgressPanelFinishPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
        }
    }
}
