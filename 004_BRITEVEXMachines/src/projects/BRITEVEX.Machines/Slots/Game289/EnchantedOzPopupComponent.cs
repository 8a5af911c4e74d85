/*
 * Shows this slot game's scatter minigame popups and feeds their results back into the spin state
 * machine. While the component is started, entering the scatter state picks a popup by the
 * response's minigame id. The popup is awaited through the loading overlay, and its result then
 * restarts the machine with free-spin settings, adds free spins to the pending response, or
 * credits a prize before the machine resumes. The emerald panel can also open the emerald bonus
 * flow directly.
 */
using System;
using Evtero.Ext;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Networking;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views;
using BRITEVEX.Shared.Common.Views.Overlays;
using System.Reactive.Linq;

namespace BRITEVEX.Machines.Slots.Games.Game289
{
    class EnchantedOzPopupComponent : SlotComponentBase
    {
        private readonly IOverlayFactory _loadingOverlayFactory;
        private readonly MachinesUIFactory _uiFactory;
        private readonly EnchantedOzEmeraldPanelComponent _panelComponent;
        private readonly EnchantedOzBalanceComponent _balanceComponent;
        private readonly ScatterMinigameRequestorComponent _minigameRequestorComponent;

        public EnchantedOzPopupComponent(IOverlayFactory loadingOverlayFactory, MachinesUIFactory uiFactory, EnchantedOzEmeraldPanelComponent panelComponent, EnchantedOzBalanceComponent balanceComponent, ScatterMinigameRequestorComponent minigameRequestorComponent)
        {
            _loadingOverlayFactory = loadingOverlayFactory;
            _uiFactory = uiFactory;
            _panelComponent = panelComponent;
            _balanceComponent = balanceComponent;
            _minigameRequestorComponent = minigameRequestorComponent;
        }

        protected override void OnInitialize()
        {
            SetViewContext(GameViewContext);
            // Subscribed at initialization rather than in OnStart, so this trigger is not tied to
            // the start/stop cycle that governs scatter handling.
            _panelComponent.ShowEmeraldBonus += ShowEmeraldBonusPopup;
        }

        protected override void OnStart()
        {
            // Paired with the removal in OnStop so that scatter entries are handled only while
            // started, and a restart does not attach a second handler.
            StateMachine.Scatter.ParamedEntered += ShowPopup;
        }

        protected override void OnStop()
        {
            StateMachine.Scatter.ParamedEntered -= ShowPopup;
        }

        /// <summary>
        /// Dispatches on the minigame id: 1 opens the witch popup, 2 the emerald bonus, 3 the
        /// wizard popup. Any other id falls through, and this handler then neither resumes nor
        /// restarts the machine.
        /// </summary>
        private async void ShowPopup(SpinResponseEx current, SpinResponseEx previous)
        {
            if (current.MinigameId == 1)
            {
                var resultWitch = await this.CreateAndShowPopup(_loadingOverlayFactory, () => _uiFactory.CreateAndInitialize<EnchantedOzWitchPopup>(ResourceManager)
                                                                                                  .WithParams(current, _minigameRequestorComponent));
                // A popup counts as won only if its task completed with a non-null result;
                // otherwise the machine just resumes with no free-spin changes.
                if (resultWitch.IsCompleted && resultWitch.Result != null)
                {
                    // Overwrites the scatter response's free-spin setup with the witch result,
                    // marked as a beginning rather than a gift, so that DoStart begins free spins
                    // from it.
                    current.FreeSpins.Count = resultWitch.Result.WinFreeSpinsCount;
                    current.FreeSpins.IsGift = false;
                    current.FreeSpins.IsBegin = true;
                    current.FreeSpinsMultiplier = resultWitch.Result.WinFreeSpinsMultiplier;
                    StateMachine.DoStart(current);
                }
                else
                {
                    StateMachine.Resume();
                }
            }
            else if (current.MinigameId == 2)
            {
                ShowEmeraldBonusPopup(current);
            }
            else if (current.MinigameId == 3)
            {
                var resultWizard = await this.CreateAndShowPopup(_loadingOverlayFactory, () => _uiFactory.CreateAndInitialize<EnchantedOzWizardPopup>(ResourceManager)
                                                                                                      .WithParams(current, _minigameRequestorComponent));
                if (resultWizard.IsCompleted && resultWizard.Result != null)
                {
                    // Adds to the response held by MakeRequest rather than to current. For
                    // example, 5 pending free spins plus 3 won gives 8.
                    StateMachine.MakeRequest.CurrentResponse.FreeSpins.Count += resultWizard.Result.WinFreeSpinsCount;
                }
                StateMachine.Resume();
            }
        }

        private async void ShowEmeraldBonusPopup(SpinResponseEx current)
        {
            // Stops the machine first so that spinning does not continue while the bonus popups
            // are open.
            StateMachine.DoStop();

            var result = await this.CreateAndShowPopup(_loadingOverlayFactory, () => _uiFactory.CreateAndInitialize<EnchantedOzEmeraldCityPopup>(ResourceManager)
                                                                                          .WithParams(current, _minigameRequestorComponent));

            if (result.IsCompleted && result.Result != null)
            {
                 // The formula divides the prize pool by the multiplier. For example, a pool of
                 // 300 and a multiplier of 3 render as "100 X 3 = 300".
                 await this.CreateAndShowPopup(_loadingOverlayFactory, () => _uiFactory.CreateAndInitialize<EnchantedOzStartFreeSpinPopup>(ResourceManager)
                                                                                                     .WithMultiplier((int)result.Result.ProgressiveMultiplier)
                                                                                                     .WithTotalWin(result.Result.ProgressivePrizePool)
                                                                                                     .WithFormula(string.Format("{0} X {1} = {2}", (result.Result.ProgressivePrizePool / result.Result.ProgressiveMultiplier).ToCommaSeparatedStringWithFractional(), (int)result.Result.ProgressiveMultiplier, result.Result.ProgressivePrizePool.ToCommaSeparatedStringWithFractional()))
                                                                                                     .WithParams(current.MinigameId));

                // The prize is credited only after the start-free-spin popup has been awaited.
                _balanceComponent.AddBalanceManually(result.Result.ProgressivePrizePool);
            }

            // Runs whether or not the emerald popup produced a result, which balances the DoStop
            // above.
            StateMachine.Resume();
        }
    }
}
