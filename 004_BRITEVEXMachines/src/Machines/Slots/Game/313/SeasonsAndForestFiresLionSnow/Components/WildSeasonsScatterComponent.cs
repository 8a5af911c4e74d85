/*
 * Turns a scatter hit into a free-spin start through a pick popup. Entering the scatter state with
 * parameters shows the popup; the subscription lasts from start to stop. If the player completes
 * the pick, the index goes to the minigame requestor. A non-null reply selects the free-spin sound
 * and rewrites the current spin response's free-spin data, then resumes the state machine and
 * raises free-spin and spin events. An incomplete popup sends a back-to-arena event instead.
 */
using System;
using System.Runtime.CompilerServices;
using Core.Controllers.Infra.Events;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Games.Game313
{
    internal class WildSeasonsScatterComponent : SlotComponentBase
    {
        private readonly IOverlayFactory _loadingOverlayFactory;
        private readonly MachinesUIFactory _uiFactory;
        private readonly ScatterMinigameRequestorComponent _minigameRequestorComponent;
        private readonly WildSeasonsFreeSpinSoundComponent _freeSpinSoundComponent;

        public WildSeasonsScatterComponent(IOverlayFactory loadingOverlayFactory, ScatterMinigameRequestorComponent minigameRequestorComponent, WildSeasonsFreeSpinSoundComponent freeSpinSoundComponent, MachinesUIFactory uiFactory)
        {
            _loadingOverlayFactory = loadingOverlayFactory;
            _uiFactory = uiFactory;
            _minigameRequestorComponent = minigameRequestorComponent;
            _freeSpinSoundComponent = freeSpinSoundComponent;
        }

        protected override void OnStart()
        {
            StateMachine.Scatter.ParamedEntered += ScatterParamedEntered;
        }

        protected override void OnStop()
        {
            StateMachine.Scatter.ParamedEntered -= ScatterParamedEntered;
        }

        private void ScatterParamedEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            ShowPopup(current);
        }

        private async void ShowPopup(SpinResponseEx current)
        {
            SetViewContext( GameViewContext );

            var popupResult = await this.CreateAndShowPopup(_loadingOverlayFactory, () => _uiFactory.CreateAndInitialize<WildSeasonsScatterPopup>(ResourceManager));
            if (popupResult.IsCompleted)
            {
                var result = await _minigameRequestorComponent.DoRequest(popupResult.Result);

                // A null reply leaves the state machine unresumed and raises no events.
                if (result != null)
                {
                    // The picked index doubles as the free-spin sound choice.
                    _freeSpinSoundComponent.CurrentSound = popupResult.Result;

                    // Edits the current response in place. The count is set to the total, not to
                    // the newly won spins.
                    current.FreeSpins.Count = result.TotalFreeSpinCount;
                    current.FreeSpins.IsGift = false;
                    current.FreeSpins.IsBegin = true;
                    current.FreeSpinsMultiplier = result.WinFreeSpinsMultiplier;

                    // Resumed only after the response is updated, so the states that follow read
                    // the new free-spin values.
                    StateMachine.Resume();

                    Parent.DispatchBubblingEvent(new OnFreeSpinEvent(result.WinFreeSpinsCount));
                    // The bubbling event reports only the newly won count; the diving event then
                    // starts a spin.
                    Parent.DispatchDivingEvent(new DoSpinEvent(true));
                }
            }
            else
            {
                // Reached when the popup closes without a completed result.
                DispatchBubblingEvent(BackToArenaEvent.Default);
            }
        }
    }
}
