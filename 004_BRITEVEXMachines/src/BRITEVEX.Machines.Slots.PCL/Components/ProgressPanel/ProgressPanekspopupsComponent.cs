/*
 * Runs a chain of popups when the progress panel reports its target reached, or when the scatter
 * state is entered with parameters, as on recovery. Both paths end in ShowPopups. It shows an
 * optional intro, then a multiplier popup whose result decides the next step. A result credits the
 * prize pool to the balance and total win after a finish popup. No result sends a back-to-arena
 * event. Either way the state machine is resumed. The ProgressReached handler is attached at
 * initialize, and the scatter handler only between start and stop.
 */
using System;
using System.Threading.Tasks;
using Autofac;
using SYDENOR.Common.Managers;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.Users;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Configs;
using BRITEVEX.Shared.ConfigSelector;
using BRITEVEX.Machines.UI.Common;
using BRITEVEX.Shared;
using ReelsEngine.BaseGame.GameLogic;
using ReelsEngine.BaseGame.Spin;
using ReelsEngine.BaseGame.StateMachine.States;
using Evtero;
using ReelsEngine.PCL.GameLogic;
using SYDENOR.Common.Controllers.Infra;
using Core.Controllers.Infra.Events;
using SYDENOR.Common.UI.Views;
using BRITEVEX.Machines.Controllers.Events;
using DynamicConfig;

namespace BRITEVEX.Machines.Slots.Components.ProgressPanel
{
    internal class ProgressPanelPopupsComponent : SlotComponentBase
    {
        #region Fields
        protected readonly IOverlayFactory _loadingOverlayFactory;
        protected readonly MachinesUIFactory _uiFactory;
        protected readonly ScatterMinigameRequestorComponent _minigameRequestorComponent;

        private readonly ProgressPanelComponent _panel;
        private readonly ProgressPaneldBalanceComponent _balanceComponent;
        private readonly ProgressPanelBottomPanelComponent _bottomPanelComponent;
        #endregion

        #region Properties

        /// <summary>
        /// Set by other code before popups run; only ShowPopups reads it, and it decides whether
        /// the intro popup comes first.
        /// </summary>
        public bool IsIntroPopupPresent { private get; set; }

        #endregion

        public ProgressPanelPopupsComponent (IOverlayFactory loadingOverlayFactory, MachinesUIFactory uiFactory,
            ScatterMinigameRequestorComponent minigameRequestorComponent, ProgressPanelComponent panel,
            ProgressPaneldBalanceComponent balanceComponent, ProgressPanelBottomPanelComponent bottomPanelComponent)
        {
            _loadingOverlayFactory = loadingOverlayFactory;
            _uiFactory = uiFactory;
            _minigameRequestorComponent = minigameRequestorComponent;
            _panel = panel;
            _balanceComponent = balanceComponent;
            _bottomPanelComponent = bottomPanelComponent;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            SetViewContext(GameViewContext);
            // Attached once at initialize, so progress popups can fire even outside the start–stop
            // window used for recovery.
            _panel.ProgressReached += ShowPopupsOnProgressReached;
        }

        #region SlotComponentBase

        protected override void OnStart()
        {
            // The previous response is ignored on recovery; only the current one feeds the popup
            // chain.
            StateMachine.Scatter.ParamedEntered += ShowPopupsOnRecovery;
        }

        protected override void OnStop()
        {
            StateMachine.Scatter.ParamedEntered -= ShowPopupsOnRecovery;
        }

        #endregion

        #region Private Methods


        protected virtual async Task ShowPopupsOnProgressReached(SpinResponseEx current)
        {
            await ShowPopups(current);
        }

        protected virtual async void ShowPopupsOnRecovery(SpinResponseEx current, SpinResponseEx previous)
        {
            await ShowPopups(current);
        }

        protected async Task ShowPopups(SpinResponseEx current)
        {
            if (IsIntroPopupPresent)
            {
                await ShowIntroPopup();
            }
            var multiplierPopupResult = await ShowMultiplayerPopup(current);
            // A missing result, or an incomplete operation, skips the win path, so no balance or
            // total-win change is made.
            if (multiplierPopupResult.IsCompleted && multiplierPopupResult.Result != null)
            {
                var winValue = multiplierPopupResult.Result.ProgressivePrizePool;
                // The multiplier is cast to int, which drops its fraction: 2.7 is shown as 2. The
                // formula gets the pool size from the spin response and the prize pool from the
                // minigame result.
                await ShowFinishPopup(winValue, current.MinigamePoolSize, (int) multiplierPopupResult.Result.ProgressiveMultiplier);
                // Balance and total win change only after the finish popup's task completes, so
                // the shown win is credited after the player sees it.
                _balanceComponent.AddBalanceManually(winValue);
                _bottomPanelComponent.SetTotalWin(winValue);
            }
            else
            {
                // Bubbles up to parent components instead of crediting anything when the
                // multiplier step gives no usable result.
                DispatchBubblingEvent(BackToArenaEvent.Default);
            }

            // Runs on both branches, so the state machine continues whether or not a win was paid.
            StateMachine.Resume();
        }

        protected virtual async Task ShowIntroPopup()
        {
            await this.CreateAndShowPopup(_loadingOverlayFactory, () => _uiFactory.CreateAndInitialize<ProgressPanelIntroPopup>(ResourceManager).WithParentComponent(this));
        }

        protected virtual async Task<OperationResult<SpinMiniGameWinResponse>> ShowMultiplayerPopup(SpinResponseEx current)
        {
            // The popup gets the current spin response and the minigame requestor, and its
            // operation result carries the prize pool and multiplier used above.
            return await this.CreateAndShowPopup(_loadingOverlayFactory, () => _uiFactory.CreateAndInitialize<ProgressPanelMultiplierPopup>(ResourceManager).WithParams(current, _minigameRequestorComponent));
        }

        protected virtual async Task ShowFinishPopup(double totalWin, double initPrizePool, int multiplier)
        {
            await this.CreateAndShowPopup(_loadingOverlayFactory, () => _uiFactory.CreateAndInitialize<ProgressPanelFinishPopup>(ResourceManager).WithTotalWin(totalWin).WithFormula(initPrizePool, multiplier, totalWin));
        }

        #endregion
    }
}
