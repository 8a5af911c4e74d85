/*
 * Pairs the result of spending the second currency with the underlying payment flow result.
 */
using BRITEVEX.Payments.API.Model.Result;

namespace BRITEVEX.Payments.API.Model
{
    public class PaymentFlowWithSecondCurrentResult
    {
        public SecondCurrencySpendingResultType SpendingResultType;
        public PaymentFlowResult CurrencyFlowResult;
    }
}
