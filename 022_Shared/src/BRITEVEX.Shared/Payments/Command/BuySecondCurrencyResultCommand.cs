/*
 * Handles a finished second currency purchase: under the controller's view context lock, and only
 * if the controller has not stopped, it shows the second currency success popup and then refreshes
 * the balance.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using BRITEVEX.Payments.API.Contracts.View;
using BRITEVEX.Payments.API.Model.Result;
using BRITEVEX.SecondCurrency.API;
using BRITEVEX.SecondCurrency.API.Enum;


namespace BRITEVEX.Shared.Payments.Command
{
    public class BuySecondCurrencyResultCommand
    {
        private readonly IPaymentPopups _paymentPopups;
        private readonly ISecondCurrencyBalanceService _balanceService;

        public BuySecondCurrencyResultCommand(IPaymentPopups paymentPopups, ISecondCurrencyBalanceService balanceService)
        {
            _paymentPopups = paymentPopups;
            _balanceService = balanceService;
        }

        public async Task<bool> Execute(ControllerBase controller, BuySecondCurrencyResult buyGemsResult)
        {
            using (var lockedContext = await controller.ViewContext.Lock())
            {
                // When the controller has stopped, neither the popup nor the balance refresh
                // happens, but Execute still returns true.
                if (!controller.StopToken.IsCancellationRequested)
                    {
                    await ShowSuccessPopup(controller, buyGemsResult, lockedContext);
                    // The refresh waits until the popup task completes, so the balance updates
                    // only after the popup call returns.
                    await _balanceService.RefreshBalance(BalanceUpdateType.SecondCurrencyBoughtClient);
                }
            }

            return true;
        }

        private Task ShowSuccessPopup(ControllerBase controller, BuySecondCurrencyResult buyCoinsResult,
            IViewContext lockedContext)
        {
            // A nonzero CardTypeId flags a purchase from a promo holder; the stamp card flag
            // passed below is always false for this currency.
            var fromPromoHolder = buyCoinsResult.CardTypeId != 0;

            return _paymentPopups.ShowSuccessSecondCurrencyPopup(controller, buyCoinsResult.PurchasedAmount,
                buyCoinsResult.Cost, buyCoinsResult.SrPoints, buyCoinsResult.ClubPoints,
                buyCoinsResult.HintsOffer, lockedContext, fromPromoHolder, false, buyCoinsResult.ExtraPicks);
        }
    }
}
