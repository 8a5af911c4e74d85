/*
 * Shows the scatter popup each time the state machine enters its scatter state, and writes the
 * popup's outcome into the current spin response before resuming. The handler is attached in
 * OnStart and detached in OnStop, so popups appear only between those calls.
 */
using SYDENOR.Common.UI;
using System;
using ReelsEngine.BaseGame.StateMachine.States;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;
using SYDENOR.Common.UI.ViewContext;

namespace BRITEVEX.Machines.Slots.Games.Game327
{
    internal class MoonlightMonstersScatterComponent : SlotComponentBase
    {
        private readonly IOverlayFactory _loadingOverlayFactory;
        private readonly MachinesUIFactory _uiFactory;
        private readonly ScatterMinigameRequestorComponent _minigameRequestorComponent;

        public MoonlightMonstersScatterComponent(IOverlayFactory loadingOverlayFactory, MachinesUIFactory uiFactory, ScatterMinigameRequestorComponent minigameRequestorComponent)
        {
            _loadingOverlayFactory = loadingOverlayFactory;
            _uiFactory = uiFactory;
            _minigameRequestorComponent = minigameRequestorComponent;
        }
        protected override void OnInitialize()
        {
            base.OnInitialize();
            SetViewContext(GameViewContext);
        }

        protected override void OnStart()
        {
            StateMachine.Scatter.ParamedEntered += ShowPopup;
        }

        protected override void OnStop()
        {
            StateMachine.Scatter.ParamedEntered -= ShowPopup;
        }

        private async void ShowPopup(SpinResponseEx current, SpinResponseEx previous)
        {
            var result = await this.CreateAndShowPopup(_loadingOverlayFactory,
                () => _uiFactory.CreateAndInitialize<MoonlightMonstersScatterPopup>(ResourceManager).WithParams(current, _minigameRequestorComponent, 1), null, new FadeShowingBeahaviour { FadeToCoefficient = 1f });
            // If the popup did not finish or returned no result, the response is left untouched,
            // and the state machine still resumes below.
            if (result.IsCompleted && result.Result != null)
            {
                var win = result.Result.WinFreeSpinsCount;
                if (win > 0)
                {
                    // Winnings are added to both counts, e.g. 0 remaining and 0 total with 10 won
                    // gives 10 and 10. The run is then marked as a new, non-gift start with the
                    // popup's mode and multiplier.
                    current.FreeSpins.Count += win;
                    current.TotalFreeSpins += win;
                    current.FreeSpins.IsBegin = true;
                    current.FreeSpins.IsGift = false;
                    current.FreeSpinModeId = result.Result.FreeSpinModeId;
                    current.FreeSpinsMultiplier = result.Result.WinFreeSpinsMultiplier;
                }
                else
                {
                    // With no free spins won, the response is switched from scatter to bonus.
                    current.IsScatter = false;
                    current.IsBonus = true;
                }
            }
            // Reached on every path after the await, so the state machine is resumed whatever the
            // popup returned.
            StateMachine.Resume();
        }
    }
}
