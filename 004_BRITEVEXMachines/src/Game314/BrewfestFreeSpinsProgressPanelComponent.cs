using System.Linq;
using Evtero.Ext;
using Evtero.Scene;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game314
{
    // The beer progress panel of Brewfest's free spins (the steps, items and total win that
    // BrewfestFreeSpinProgressPanelAnimator fills): shown while free spins run with the free-spin progressive
    // state active, hidden when they end. The regular progress panel (BrewfestProgressPanelComponent) stays
    // as it is in those free spins.
    internal class BrewfestFreeSpinsProgressPanelComponent : SlotComponentBase
    {
        // The progressive state the free-spin progress animation follows (BrewfestFreespinProgressAnimationComponent).
        private const int RequiredProgressStateId = 2;

        // Named as the other machines' free-spin panels are (BarBoom, JadeEmpress, PeterPan): no scene of the first commit gives it.
        private const string PanelName = "fs_panel";
        private const string ShowStateName = "show";
        private const string HideStateName = "hide";

        private SceneObject _panel;
        private bool _shown;

        protected override void OnInitialize()
        {
            _panel = GameEnvironment.RootScene.BFSearch<SceneObject>(PanelName);
        }

        protected override void OnStart()
        {
            GameEnvironment.SlotState.StartFreeSpins += OnStartFreeSpins;
            GameEnvironment.SlotState.StopFreeSpins += OnStopFreeSpins;
        }

        protected override void OnStop()
        {
            GameEnvironment.SlotState.StartFreeSpins -= OnStartFreeSpins;
            GameEnvironment.SlotState.StopFreeSpins -= OnStopFreeSpins;
            Hide();
        }

        private void OnStartFreeSpins(SpinResponseEx response)
        {
            var progressActive = response.ProgressiveStates != null
                && response.ProgressiveStates.Any(p => p.id == RequiredProgressStateId && p.isActive);
            if (progressActive)
            {
                Show();
            }
        }

        private void OnStopFreeSpins(SpinResponseEx response)
        {
            Hide();
        }

        private void Show()
        {
            if (_panel == null || _shown)
                return;

            _shown = true;
            _panel.PostStateMachineEvent(ShowStateName);
        }

        private void Hide()
        {
            if (_panel == null || !_shown)
                return;

            _shown = false;
            _panel.PostStateMachineEvent(HideStateName);
        }
    }
}
