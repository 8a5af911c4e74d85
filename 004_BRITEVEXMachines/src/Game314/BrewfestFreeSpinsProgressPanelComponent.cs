/*
 * Shows a free spins progress panel when free spins start with progressive state 2 active, and
 * hides it when they stop or when the component stops. The panel is found once on initialize.
 * Handlers are attached in OnStart and detached in OnStop. A _shown flag makes Show and Hide post
 * their state machine events only when visibility actually changes.
 */
using System.Linq;
using Evtero.Ext;
using Evtero.Scene;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game314
{
    internal class BrewfestFreeSpinsProgressPanelComponent : SlotComponentBase
    {
        /// <summary>
        /// Only this progressive id decides visibility; other ids are ignored.
        /// </summary>
        private const int RequiredProgressStateId = 2;

        // node names chosen: no scene of the sources gives them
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
            // Hides here as well, because the StopFreeSpins handler is detached from this point
            // on.
            Hide();
        }

        private void OnStartFreeSpins(SpinResponseEx response)
        {
            // A null ProgressiveStates list, or no active entry with id 2, leaves the panel as it
            // is.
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
            // A missing panel turns Show and Hide into no-ops. The flag keeps a repeated start
            // from posting show twice.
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
