/*
 * Shows this game's scatter popup when the state machine enters the scatter state, folds the
 * popup's minigame result into the current spin response, switches to the free-spins background
 * and then resumes the state machine. It also lowers the free-spins music while free spins begin
 * and raises it again when that state exits, keeping the sound attached to the tickable object for
 * that span. Handlers are attached in OnStart and detached in OnStop, so they are active only
 * while the component runs.
 */
using System;
using System.Threading.Tasks;
using Evtero;
using ReelsEngine.BaseGame;
using SYDENOR.Common.Statistics;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Networking.Services;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Actions.Lines;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.Utils;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared;

namespace BRITEVEX.Machines.Slots.Games.Game328
{
    internal class BigCityScatterComponent : AdditionalStartFreespinPopupComponent
    {
        private readonly ScatterMinigameRequestorComponent _minigameRequestorComponent;
        private readonly FreeSpinsBackgroundComponent _freeSpinsBackgroundComponent;
        private readonly FreeSpinsSoundWithStatesComponent _sound;

        public BigCityScatterComponent(IOverlayFactory loadingOverlayFactory, MachinesUIFactory uiFactory,
            FreeSpinsSoundWithStatesComponent sound, ScatterMinigameRequestorComponent minigameRequestorComponent,
            FreeSpinsBackgroundComponent freeSpinsBackgroundComponent)
            : base(loadingOverlayFactory, uiFactory)
        {
            _minigameRequestorComponent = minigameRequestorComponent;
            _freeSpinsBackgroundComponent = freeSpinsBackgroundComponent;
            _sound = sound;
        }

        protected override void OnStart()
        {
            base.OnStart();
            StateMachine.Scatter.ParamedEntered += OnScatterParamedEntered;
            StateMachine.BeginFreeSpins.ParamedEntering += PreserveBackgroundMusic;
            StateMachine.BeginFreeSpins.ParamedExited += ReleaseBackgroundMusic;
        }

        protected override void OnStop()
        {
            base.OnStop();
            StateMachine.Scatter.ParamedEntered -= OnScatterParamedEntered;
            StateMachine.BeginFreeSpins.ParamedEntering -= PreserveBackgroundMusic;
            StateMachine.BeginFreeSpins.ParamedExited -= ReleaseBackgroundMusic;
        }

        /// <summary>
        /// Returns true for every pair of responses, so the music hooks below act on each entry
        /// into and exit from BeginFreeSpins.
        /// </summary>
        protected override bool IsAdditionalFreespins(SpinResponseEx current, SpinResponseEx previous)
        {
            return true;
        }

        /// <summary>
        /// The popup is awaited before the background changes, and StateMachine.Resume comes last,
        /// so the state machine moves on only after the response holds the spins won in the popup.
        /// </summary>
        private async void OnScatterParamedEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            await ShowPopup(current);
            _freeSpinsBackgroundComponent.SetFreeSpinBg();
            StateMachine.Resume();
        }

        private void PreserveBackgroundMusic(SpinResponseEx current, SpinResponseEx previous)
        {
            if (IsAdditionalFreespins(current, previous))
            {
                // Attached to the tickable object for the duration of BeginFreeSpins;
                // ReleaseBackgroundMusic undoes this in reverse order, raising the sound first and
                // then detaching it.
                GameEnvironment.TickableObject.AddChild(_sound.Sound);
                _sound.LowSound();
            }
        }

        private void ReleaseBackgroundMusic(SpinResponseEx current, SpinResponseEx previous)
        {
            if (IsAdditionalFreespins(current, previous))
            {
                _sound.HighSound();
                GameEnvironment.TickableObject.RemoveChild(_sound.Sound);
            }
        }

        private async Task ShowPopup(SpinResponseEx current)
        {
            var result = await this.CreateAndShowPopup(_loadingOverlayFactory, () => _uiFactory
                .CreateAndInitialize<BigCityScatterPopup>(ResourceManager)
                .WithParams(current, _minigameRequestorComponent, 1), GameViewContext);

            // Only a completed popup task with a non-null result changes the response; otherwise
            // the spin keeps the free-spin count and multiplier it arrived with.
            if (result.IsCompleted && result.Result != null)
            {
                var spinResponse = StateMachine.Scatter.CurrentResponse;
                var miniGameResult = result.Result;
                var addedFs = miniGameResult.WinFreeSpinsCount;
                // Remaining and total counts both grow by the won amount, e.g. 10 and 10 with 5
                // won become 15 and 15, while the multiplier is replaced, not multiplied; the
                // response changed is StateMachine.Scatter.CurrentResponse, not the current
                // argument.
                spinResponse.FreeSpins.Count += addedFs;
                spinResponse.TotalFreeSpins += addedFs;
                spinResponse.FreeSpinsMultiplier = miniGameResult.WinFreeSpinsMultiplier;
            }
        }
    }
}
