/*
 * Pairs a payment that carries PaymentExtra data with the transaction status model reported for
 * it.
 */
using InAppPurchases;
using BRITEVEX.Payments.API.Model.TransactionStatus;

namespace BRITEVEX.Payments.API.Model
{
    public class PaymentRecoverInfo
    {
        public IPayment<PaymentExtra> Payment;
        public ITransactionStatusModel Status;
    }
}
