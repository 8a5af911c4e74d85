/*
 * Immutable outcome of a second-currency spend, holding the result type, the missing amount and
 * the currency. When only the type is passed, the missing amount defaults to 0 and the currency to
 * Gems.
 */
using BRITEVEX.Payments.API;
using BRITEVEX.Payments.API.Model;

namespace BRITEVEX.SecondCurrency.API.Model
{
    public class SecondCurrencySpendingResult
    {
        public readonly CurrencyId CurrencyId;
        public readonly SecondCurrencySpendingResultType Type;
        public readonly double MissingSecondCurrencyValue;

        public SecondCurrencySpendingResult(SecondCurrencySpendingResultType type,
            double missingSecondCurrencyValue = 0, CurrencyId currencyId = CurrencyId.Gems)
        {
            Type = type;
            MissingSecondCurrencyValue = missingSecondCurrencyValue;
            CurrencyId = currencyId;
        }
    }
}
