/*
 * Shows the Camelot-specific popups around gift free spins: a count of remaining regular free
 * spins on recovery, a gift-spin count popup, and an end-of-free-spins summary. A handler on the
 * MakeRequest state watches each new response for the moment the regular free spins run out while
 * gift spins remain. It records that in a flag and marks the free spins as beginning. The next
 * OnBeginGiftSpins call uses the flag to show the summary popup before handing control to the base
 * class.
 */
using System.Threading.Tasks;
using Evtero.Ext;
using SYDENOR.Common.UI;
using SYDENOR.Common.Views.Popup;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Games.Game42
{
    class CamelotGiftPopupsComponents : GiftPopupsComponent
    {
        private readonly IOverlayFactory _loadingOverlayFactory;
        private readonly MachinesUIFactory _machinesUiFactory;
        private readonly CamelotBalanceComponent _balanceComponent;
        private readonly CamelotBottomPanelComponent _bottomPanel;
        private readonly CamelotSwordIndicatorComponent _swordIndicatorComponent;

        /// <summary>
        /// Set by the MakeRequest handler and cleared by the next OnBeginGiftSpins, so the summary
        /// popup is shown once for each such transition.
        /// </summary>
        private bool _showEndPopup;

        public CamelotGiftPopupsComponents(UIFactory uiFactory, IOverlayFactory loadingOverlayFactory, 
            MachinesUIFactory machinesUiFactory, CamelotBalanceComponent balanceComponent,
            CamelotBottomPanelComponent bottomPanel, CamelotSwordIndicatorComponent swordIndicatorComponent,
            CommandFactory commandFactory)
            :base(uiFactory, loadingOverlayFactory, commandFactory)
        {
            _loadingOverlayFactory = loadingOverlayFactory;
            _machinesUiFactory = machinesUiFactory;
            _balanceComponent = balanceComponent;
            _bottomPanel = bottomPanel;
            _swordIndicatorComponent = swordIndicatorComponent;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            SetViewContext(GameViewContext);

            // Example: previous response has 6 free spins with 5 of them gift spins, current has 5
            // with 5 gift, and totals of 5 gift versus 15 overall. The last regular spin was just
            // used, so the flag is set.
            StateMachine.MakeRequest.ParamedEntered += (current, previous) =>
                                               {
                                                   if(current.GiftFreeSpins > 0 && 
                                                      current.FreeSpins.Count == current.GiftFreeSpins 
                                                      && current.TotalGiftFreeSpins != current.TotalFreeSpins
                                                      && previous.FreeSpins.Count > previous.GiftFreeSpins)
                                                   {
                                                       _showEndPopup = true;
                                                       current.FreeSpins.IsBegin = true;
                                                   }
                                               };
        }

        protected override async void OnGiftSpinRecovery(SpinResponseEx current, SpinResponseEx previous)
        {
            // Example: Count 12 with GiftFreeSpins 5 shows a popup for 7 regular spins left. When
            // Count does not exceed the gift spins, no popup is shown.
            if (current.FreeSpins.Count > current.GiftFreeSpins)
                await ShowFreeSpinsLeftPopup(current.FreeSpins.Count - current.GiftFreeSpins);

            // The base recovery runs only after the popup above has been awaited.
            base.OnGiftSpinRecovery(current, previous);
        }

        protected override async void OnBeginGiftSpins(SpinResponseEx current, SpinResponseEx previous)
        {
            if (_showEndPopup)
            {
                _showEndPopup = false;
                double totalWin;
                int spinCount;
                var spinResult = current.AsNre().spinResult;
                // A positive count means free spins were won during gift spins, so the summary
                // covers only that win and count. Otherwise it covers the whole free-spin amount.
                if (spinResult.freeSpinsDuringGiftFreeSpinsCount > 0)
                {
                    totalWin = spinResult.freeSpinsDuringGiftFreeSpinsWin.ToFreeSpinAmount(spinResult.freeSpinsMultiplier);
                    spinCount = spinResult.freeSpinsDuringGiftFreeSpinsCount;
                }
                else
                {
                    totalWin = spinResult.freeSpinsAmount.ToFreeSpinAmount(spinResult.freeSpinsMultiplier);
                    // Example: totalFreeSpins 15 and giftFreeSpins 5 give 10 spins in the summary.
                    spinCount = spinResult.totalFreeSpins - spinResult.giftFreeSpins;
                }
                // The bonus is added to the total in both branches.
                totalWin += CamelotUtils.BonusAmountOnLastFreeSpin;

                await this.CreateAndShowPopup(_loadingOverlayFactory, () => _machinesUiFactory
                    .CreateAndInitialize<CamelotEndFreeSpinPopup>(ResourceManager)
                    .WithUpdateFunc(_balanceComponent.AddBalanceManually, _bottomPanel.SetTotalWin)
                    .WithParams(current.LastScatterChoose, current.FreeSpinsMultiplier, false)
                    .WithAnimator(_swordIndicatorComponent.SwordAnimator)
                    .WithTotalWin(totalWin)
                    .WithSpinsWin(spinCount));
                // Runs after the summary popup has been awaited, before the base class starts the
                // gift spins.
                _bottomPanel.OnEndOfFreeSpinsExited();
            }
           
            base.OnBeginGiftSpins(current, previous);
        }

        protected override async Task ShowFreeSpinsLeftPopup(int count)
        {
            await this.CreateAndShowPopup(_loadingOverlayFactory,
                () => _machinesUiFactory.CreateAndInitialize<CamelotGiftPopup>(ResourceManager)
                    .WithFreeSpinCount(count.ToCommaSeparatedString()));
        }

        protected override async Task ShowGiftSpinsLeftPopup(int count)
        {
            await this.CreateAndShowPopup(_loadingOverlayFactory,
                () => _machinesUiFactory.CreateAndInitialize<CamelotGiftPopup>(ResourceManager)
                .WithGiftSpinCount(count.ToCommaSeparatedString()));
        }
    }
}
