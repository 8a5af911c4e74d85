/*
 * Two purchase contracts whose parameters match except the first: Buy takes a controller and
 * BuyInViewContext takes a view context. Both return a SecondCurrencySpendingResultType. By
 * default both open the payment page when gems are short and show the default error popup, leave
 * resuming after roog off, and use a default token that is never cancelled.
 */
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Payments.API;
using BRITEVEX.Payments.API.Model;
using SYDENOR.Common.UI;
using System.Threading;
using System.Threading.Tasks;

namespace BRITEVEX.SecondCurrency.API
{
    public interface ISecondCurrencyPaymentSystem
    {
        Task<SecondCurrencySpendingResultType> Buy(
            IControllerBase controller, 
            long attributeId, 
            double cost,
            int sourceType, 
            CurrencyId currencyId,
            bool openPaymentPageIfNotEnoughGems = true, 
            bool showDefaultErrorPopup = true,
            bool resumePurchaseAfterRoog = false,
            CancellationToken token = default(CancellationToken));

        Task<SecondCurrencySpendingResultType> BuyInViewContext(
            IViewContext viewContext, 
            long attributeId, 
            double cost,
            int sourceType, 
            CurrencyId currencyId,
            bool openPaymentPageIfNotEnoughGems = true, 
            bool showDefaultErrorPopup = true,
            bool resumePurchaseAfterRoog = false,
            CancellationToken token = default(CancellationToken));

    }
}
