/*
 * Pairs a payment with the transaction status response reported for its recovery, forming one
 * record that is stored, raised and handled.
 */
using XLog;
using SYDENOR.Common.Env;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.Payments.Model;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;

namespace BRITEVEX.Shared.Payments.Service
{
    public class PaymentRecoverInfo
    {
        public IPayment Payment;
        public TransactionStatusResponse Status;
    }
}
