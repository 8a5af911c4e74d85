/*
 * Handles the Scatter state by showing a scatter popup and folding its prize into the current
 * scatter response. The handler is attached in OnStart and detached in OnStop, and while the popup
 * is open the state machine waits. Once the popup closes, the state machine is resumed even if no
 * prize came back.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Configs;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Games.Game42
{
    public class CamelotScatterComponent : SlotComponentBase
    {
        private readonly IOverlayFactory _loadingOverlayFactory;
        private readonly MachinesUIFactory _uiFactory;
        private readonly ScatterMinigameRequestorComponent _minigameRequestorComponent;
        private readonly CamelotSwordIndicatorComponent _swordIndicatorComponent;

        public CamelotScatterComponent(IOverlayFactory loadingOverlayFactory, MachinesUIFactory uiFactory, 
            ScatterMinigameRequestorComponent minigameRequestorComponent, CamelotSwordIndicatorComponent swordIndicatorComponent)
        {
            _loadingOverlayFactory = loadingOverlayFactory;
            _uiFactory = uiFactory;
            _minigameRequestorComponent = minigameRequestorComponent;
            _swordIndicatorComponent = swordIndicatorComponent;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            SetViewContext(GameViewContext);
        }

        protected override void OnStart()
        {
            // Each OnStart subscription is paired with the OnStop unsubscription, so the popup is
            // shown once per Scatter entry.
            StateMachine.Scatter.ParamedEntered += ShowPopup;
        }

        protected override void OnStop()
        {
            StateMachine.Scatter.ParamedEntered -= ShowPopup;
        }
        // ReSharper disable once AsyncConverter.AsyncVoidMethodDetector
        private async void ShowPopup(SpinResponseEx current, SpinResponseEx previous)
        {
            await ShowPopup(current);
        }

        private async Task ShowPopup(SpinResponseEx current)
        {
            GameEnvironment.FreeSpinIndicator.Show(7);
          
                var result = await this.CreateAndShowPopup(_loadingOverlayFactory,
                () => _uiFactory.CreateAndInitialize<CamelotScatterPopup>(ResourceManager)
                    .WithAnimator(_swordIndicatorComponent.SwordAnimator)
                    .WithParams(current, _minigameRequestorComponent, 1));

            // when no connection - result == null
            if (result.IsCompleted && result.Result != null)
            {
                // The prize is added on top of the existing counts. Example: Count 3,
                // TotalFreeSpins 10 and WinFreeSpinsCount 5 give 8 and 15. The multiplier is
                // replaced, not combined.
                var scatterResult = StateMachine.Scatter.CurrentResponse;
                var freeSpinCount = result.Result.WinFreeSpinsCount;
                scatterResult.FreeSpins.Count += freeSpinCount;
                scatterResult.TotalFreeSpins += freeSpinCount;
                scatterResult.FreeSpinsMultiplier = result.Result.WinFreeSpinsMultiplier;
            }

            // This runs whether or not a result was applied, so the game continues even after a
            // failed popup request.
            StateMachine.Resume();
        }
    }
}
