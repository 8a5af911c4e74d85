/*
 * Handles the scatter state for this game by showing the free-spin scatter popup for one minigame
 * id only, and supplies this game's own popup scene to the base scatter component.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.ScatterMinigame;
using BRITEVEX.Machines.Slots.Components.ScatterMinigame.FreeSpins;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Games.Game329
{
    internal class SilverLionScatterComponent : ScatterComponent
    {
        public SilverLionScatterComponent(ScatterMinigameRequestorComponent minigameRequestorComponent, IOverlayFactory loadingOverlayFactory, MachinesUIFactory uiFactory) 
            : base(minigameRequestorComponent, loadingOverlayFactory, uiFactory)
        {
        }

        protected override void ScatterParamedEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            // Any other minigame id does nothing here, so no popup is shown for it.
            if (current.MinigameId == 1)
            {
                ShowScatter<ScatterFreeSpinPopup>(current);
            }
        }

        protected override AbstractScatterPopupScene CreatePopupScene()
        {
            return new SilverLionScatterFreeSpinPopupScene();
        }
    }
}
