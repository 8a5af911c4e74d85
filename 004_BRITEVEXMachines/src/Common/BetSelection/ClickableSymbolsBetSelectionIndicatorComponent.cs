/*
 * Makes the symbol buttons on the bet indicator panel choose a bet. After the base finds the
 * panel, OnInitialize collects its children matching "btn_pack{0}" and subscribes each one to
 * OnClickedGoldenButton. A touch on one while the popup button is active asks BetCalculator to set
 * the highest total bet not above the bet range entry at that button's position. If the first
 * button is touched while the display balance is below the minimum range bet, the target becomes
 * the highest total bet the balance covers.
 */
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Machines.Slots.Games.Common.BetRanges.Contracts;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene.V3.Widgets;
using Linq.Extras;
using Evtero.Scene.V3;
using SYDENOR.Common.Utils;

namespace BRITEVEX.Machines.Slots.Games.Common.BetSelection
{
    internal class ClickableSymbolsBetSelectionIndicatorComponent : SymbolsBetSelectionIndicatorComponent
    {
        private readonly IBetRange _betRange;
        private readonly IBalanceProvider _balanceProvider;
        private readonly BetCalculator _betCalculator;
        private ButtonNode[] _goldenSymbolButtons;

        public ClickableSymbolsBetSelectionIndicatorComponent(IBetRange betRange, IBalanceProvider balanceProvider, BetCalculator betCalculator)
        {
            _betRange = betRange;
            _balanceProvider = balanceProvider;
            _betCalculator = betCalculator;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            InitGoldenSymbolButtons("btn_pack{0}");
        }

        protected void InitGoldenSymbolButtons(string buttonsPattern)
        {
            _goldenSymbolButtons = BetSelectionIndicatorPanel
                .GetAllChildByPattern<ButtonNode>(buttonsPattern)
                .ToArrayOrSelf();
            _goldenSymbolButtons.SubscribeAllButtonsOnClick(OnClickedGoldenButton);
        }

        private void OnClickedGoldenButton(WidgetNode goldenSymbolButton, AbstractTouchEvent e)
        {
            // Reacts to TouchEvent rather than UpEvent, and only while the popup button is
            // enabled, so touches while the button is disabled do nothing.
            if (IsBtnPopupActive && e is Evtero.Events.TouchEvent)
            {
                // The button's position in the collected array is used directly as the index into
                // BetRangeInfos.
                var touchedButtonIndex = _goldenSymbolButtons.IndexOf(goldenSymbolButton);

                _betCalculator.ChangeTotalBetLowerOrEqualThen(GetTotalBetForSettingViaBetCalculator(touchedButtonIndex), true);
            }
        }

        /// <summary>
        /// Example: display balance 0.5 and MinBetRange 1 with button 0 gives
        /// GetLowerOrEqualTotalBetThen(0.5). Any other case returns
        /// BetRangeInfos[selectedButtonIndex].
        /// </summary>
        private double GetTotalBetForSettingViaBetCalculator(int selectedButtonIndex)
        {
            if (selectedButtonIndex == 0 && _balanceProvider.Balance.DisplayBalance < _betRange.MinBetRange)
            {
                return _betCalculator.GetLowerOrEqualTotalBetThen(_balanceProvider.Balance.DisplayBalance);
            }

            return _betRange.BetRangeInfos[selectedButtonIndex];
        }
    }
}
