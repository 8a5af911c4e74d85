/*
 * Runs the bonus round that follows a scatter in this slot game, choosing the round from the spin
 * response that the state machine passes when it enters its scatter state. The component
 * subscribes to that entry while started. It maps the response's minigame id, or else its
 * free-spin mode, to one popup flow. Each flow shows a surprise-bonus popup, then the round's own
 * popup. Each flow ends by handing control back to the state machine, usually through Resume. A
 * won prize is credited to the bottom balance panel, and a mermaid result instead restarts the
 * machine with updated free-spin values.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Game332.FreeSpins;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Reporting;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ViewContext;

namespace BRITEVEX.Machines.Slots.Games.Game332.ScatterMinigames
{
    class PeterPanScatterMinigameComponent : SlotComponentBase
    {
        private const string WendyWinPage = "wendy_win";
        private const string HookWinPage = "hook_win";
        private const string SurpriseBonus = "surprise_bonus";

        /// <summary>
        /// Passed into each picking popup (Wendy, Captain Hook, Mermaid) through WithParams; this
        /// component never calls it directly.
        /// </summary>
        private readonly ScatterMinigameRequestorComponent _scatterMinigameRequestor;
        private readonly IOverlayFactory _loadingOverlayFactory;
        private readonly MachinesUIFactory _uiFactory;
        /// <summary>
        /// Receives the manual balance credit and the running total win after a Wendy or Captain
        /// Hook prize.
        /// </summary>
        private readonly PeterPanProgressPanelSkipBottomPanelComponent _balanceComponent;

        public PeterPanScatterMinigameComponent(
            ScatterMinigameRequestorComponent scatterMinigameRequestor,
            IOverlayFactory loadingOverlayFactory,
            MachinesUIFactory uiFactory,
            PeterPanProgressPanelSkipBottomPanelComponent balanceComponent)
        {
            _scatterMinigameRequestor = scatterMinigameRequestor;
            _loadingOverlayFactory = loadingOverlayFactory;
            _uiFactory = uiFactory;
            _balanceComponent = balanceComponent;
        }

        protected override void OnInitialize()
        {
            SetViewContext(GameViewContext);
        }

        protected override void OnStart()
        {
            // Paired with the unsubscribe in OnStop, so a component that is stopped and started
            // again handles each scatter entry only once.
            StateMachine.Scatter.ParamedEntered += ScatterParamedEntered;
        }

        protected override void OnStop()
        {
            StateMachine.Scatter.ParamedEntered -= ScatterParamedEntered;
        }

#pragma warning disable 4014
        private void ScatterParamedEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            StartMinigameById(current.MinigameId, current, previous);
        }

        /// <summary>
        /// Ids 23, 2 and 22 lead to Captain Hook, Mermaid and Wendy. Any other id falls back to the
        /// free-spin mode: mode 4 leads to Tiger Lily, and a mode in PeterPanFreeSpinsIds leads to
        /// Peter Pan.
        /// </summary>
        private void StartMinigameById(int minigameId, SpinResponseEx current, SpinResponseEx previous)
        {
            switch (minigameId)
            {
                case 23:
                    StartCaptainHookMiniGame(current);
                    break;
                case 2:
                    StartMermaidMinigame(current);
                    break;
                case 22:
                    StartWendyMinigame(current);
                    break;
                default:
                    if (4 == current.FreeSpinModeId)
                    {
                        StartTigerLilyMinigame(current, previous);
                    }
                    else if (PeterPanConstants.PeterPanFreeSpinsIds.Contains(current.FreeSpinModeId))
                    {
                        StartPeterPanMinigame(current, previous);
                    }
                    else
                    {
                        // With no free-spin mode matched, the machine is resumed only when no free
                        // spins remain. Otherwise nothing here moves the state machine on.
                        if (current.FreeSpins.Count == 0)
                        {
                            StateMachine.Resume();
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Callers do not await this method. Their own popup is requested while this one is still
        /// fading, which is why it fades to 0.5 and theirs fade from 0.5.
        /// </summary>
        private async void ShowSurpriseBonusAnimation()
        {
            await this.CreateAndShowPopup(_loadingOverlayFactory, () => _uiFactory.CreateAndInitialize<SurpriseBonusPopup>(ResourceManager),
                showingBehaviour: new FadeShowingBeahaviour { ShowDuration = 10, FadeToCoefficient = 0.5f });
        }

        private async void StartWendyMinigame(SpinResponseEx current)
        {
            // The machine is stopped before any popup so that it waits for the minigame.
            StateMachine.DoStop();
            ShowSurpriseBonusAnimation();
            var result = await this.CreateAndShowPopup(_loadingOverlayFactory,
                () => _uiFactory.CreateAndInitialize<WendyPopup>(ResourceManager).WithParams(current, _scatterMinigameRequestor, 1),
                showingBehaviour: new FadeShowingBeahaviour { ShowDuration = 10, FadeFromCoefficient = 0.5f });
            // A popup that was dismissed or returned no result skips the payout, but the machine
            // is still resumed below.
            if (result.IsCompleted && null != result.Result)
            {
                // The prize is a bet multiple. With multiplier 3, bet value 2 and 20 lines, the
                // prize is 120.
                var totalWin = result.Result.WinBetMultiplier * current.Bet.BetValue * current.Bet.Lines;
                await this.CreateAndShowPopup(_loadingOverlayFactory, () => _uiFactory
                    .CreateAndInitialize<ScatterAndEndFreeSpinPopup>(ResourceManager)
                    .ConfigurePopupComponents(WendyWinPage, null)
                    .WithTotalWin(totalWin)
                    .WithFormula(result.Result.WinBetMultiplier * current.Bet.Lines, (int) current.Bet.BetValue, totalWin)
                    );
                _balanceComponent.AddBalanceManually(totalWin);
                // The panel's total is this prize plus the spin's own WinAmount, so a spin that
                // already won 50 shows 170.
                _balanceComponent.SetTotalWin(totalWin + current.WinAmount);
            }
            StateMachine.Resume();
        }

        private async void StartCaptainHookMiniGame(SpinResponseEx current)
        {
            ShowSurpriseBonusAnimation();
            StateMachine.DoStop();
            var result = await this.CreateAndShowPopup(_loadingOverlayFactory,
                () => _uiFactory.CreateAndInitialize<CaptainHookPopup>(ResourceManager).WithParams(current, _scatterMinigameRequestor, 1),
                showingBehaviour: new FadeShowingBeahaviour { ShowDuration = 10, FadeFromCoefficient = 0.5f });
            if (result.IsCompleted && null != result.Result)
            {
                // This uses the same bet-multiple formula as Wendy, but the win popup below shows
                // no formula line.
                var totalWin = result.Result.WinBetMultiplier * current.Bet.BetValue * current.Bet.Lines;
                await this.CreateAndShowPopup(_loadingOverlayFactory, () => _uiFactory
                    .CreateAndInitialize<ScatterAndEndFreeSpinPopup>(ResourceManager)
                    .ConfigurePopupComponents(HookWinPage, null)
                    .WithTotalWin(totalWin));
                _balanceComponent.AddBalanceManually(totalWin);
                _balanceComponent.SetTotalWin(totalWin + current.WinAmount);
            }
            StateMachine.Resume();
        }

        private async void StartMermaidMinigame(SpinResponseEx current)
        {
            ShowSurpriseBonusAnimation();
            StateMachine.DoStop();
            var result = await this.CreateAndShowPopup(_loadingOverlayFactory,
                () => _uiFactory.CreateAndInitialize<MermaidPopup>(ResourceManager).WithParams(current, _scatterMinigameRequestor, 1),
                showingBehaviour: new FadeShowingBeahaviour { ShowDuration = 10, FadeFromCoefficient = 0.5f });
            // A mermaid result sets the free-spin count, mode and multiplier on the current
            // response. The machine is then started with that response instead of resumed, so the
            // free spins run with these values.
            if (result.IsCompleted && null != result.Result)
            {
                current.FreeSpins.Count = result.Result.TotalFreeSpinCount;
                current.FreeSpinModeId = result.Result.FreeSpinModeId;
                current.FreeSpinsMultiplier = result.Result.WinFreeSpinsMultiplier;
                StateMachine.DoStart(current);
            }
            else
            {
                StateMachine.Resume();
            }
        }

        private async void StartTigerLilyMinigame(SpinResponseEx current, SpinResponseEx previous)
        {
            ShowSurpriseBonusAnimation();
            // Tiger Lily and Peter Pan only announce free spins the response already holds. They
            // do not stop the machine and use no requestor.
            await this.CreateAndShowPopup(_loadingOverlayFactory, () => _uiFactory
                .CreateAndInitialize<TigerLilyStartFreeSpinPopup>(ResourceManager)
                .WithFreespinCount(CalculateFreeSpinsQuantity(current, previous))
                .WithParams(false),
                showingBehaviour: new FadeShowingBeahaviour { ShowDuration = 10, FadeFromCoefficient = 0.5f });
            StateMachine.Resume();
        }

        private async void StartPeterPanMinigame(SpinResponseEx current, SpinResponseEx previous)
        {
            ShowSurpriseBonusAnimation();
            await this.CreateAndShowPopup(_loadingOverlayFactory, () => _uiFactory
                .CreateAndInitialize<PeterStartFreeSpinPopup>(ResourceManager)
                .WithIcon(current.FreeSpinModeId)
                .WithFreespinCount(CalculateFreeSpinsQuantity(current, previous))
                .WithParams(false),
                showingBehaviour: new FadeShowingBeahaviour { ShowDuration = 10, FadeFromCoefficient = 0.5f });
            StateMachine.Resume();
        }

        /// <summary>
        /// The number of spins shown is the growth in the free-spin count since the previous
        /// response, or since zero when there is none. One spin is added when TotalFreeSpins is
        /// greater than the current count. Example: previous 5 and current 15 give 10, or 11 when
        /// TotalFreeSpins is 16. A growth of one or less returns 0.
        /// </summary>
        private int CalculateFreeSpinsQuantity(SpinResponseEx current, SpinResponseEx previous)
        {
            var result = 0;
            var oldCount = null == previous ? 0 : previous.FreeSpins.Count;
            var freeSpins = current.FreeSpins.Count - oldCount;

            if (freeSpins > 1)
            {
                result = current.TotalFreeSpins > current.FreeSpins.Count ? freeSpins + 1 : freeSpins;
            }

            return result;
        }
        #pragma warning restore 4014
    }
}
