/*
 * Extends the default bet selection popup so its minimum total bet can pass through an
 * ICompositeTotalBet. InitData reads the optional "useComposeMinTotalBet" flag before running the
 * base InitData. While the flag is true, GetMinAvailableTotalBet hands the base minimum to
 * GetLowerTotalBet. GetCompositeMinTotalBet always delegates to the composite total bet.
 */
using SYDENOR.Common.View;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Machines.Slots.Games.Common.BetRanges.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common.BetSelection
{
    public class BetSelectionWithFeatureBetPopupComponent : DefaultBetSelectionPopupComponent
    {
        protected readonly ICompositeTotalBet CompositeTotalBet;
        private bool _useComposeMinTotalBet;

        public BetSelectionWithFeatureBetPopupComponent(IOverlayFactory loadingOverlayFactory, BetCalculator betCalculator, BetManager betManager, IBalanceProvider balanceProvider, IBetRange betRange, ICompositeTotalBet compositeTotalBet) :
            base(loadingOverlayFactory, betCalculator, betManager, balanceProvider, betRange)
        {
            CompositeTotalBet = compositeTotalBet;
        }

        protected override double GetCompositeMinTotalBet(double totalBet) => CompositeTotalBet.GetCompositeTotalBet(totalBet);

        protected override double GetMinAvailableTotalBet()
        {
            if (_useComposeMinTotalBet)
            {
                return CompositeTotalBet.GetLowerTotalBet(base.GetMinAvailableTotalBet());
            }

            return base.GetMinAvailableTotalBet();
        }

        public override void InitData(Dictionary<string, object> data)
        {
            // A missing key leaves the flag false. Convert.ToBoolean also accepts strings such as
            // "true". The flag is set before base.InitData, so any minimum-bet query made during
            // base initialization already sees it.
            _useComposeMinTotalBet = data.ContainsKey("useComposeMinTotalBet") && System.Convert.ToBoolean(data["useComposeMinTotalBet"]);
            base.InitData(data);
        }
    }
}
