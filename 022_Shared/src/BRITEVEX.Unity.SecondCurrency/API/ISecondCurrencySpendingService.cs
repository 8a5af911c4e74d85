/*
 * Async purchase contract taking a payment page attribute id, a price and a transaction source
 * type, with the currency defaulting to CurrencyId.Gems when omitted.
 */
using BRITEVEX.Payments.API.Model;
using BRITEVEX.SecondCurrency.API.Model;
using System.Threading.Tasks;

namespace BRITEVEX.SecondCurrency.API
{
    public interface ISecondCurrencySpendingService
    {
        Task<SecondCurrencySpendingResult> Purchase(
            long paymentPageAttributeId,
            double price,
            int transactionSourceType,
            CurrencyId currencyId = CurrencyId.Gems);
    }
}
