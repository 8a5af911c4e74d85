/*
 * Logs a start message, then runs the payment service's recovery in the same call. Run returns an
 * already completed task, so awaiting it waits for nothing beyond RunRecovery itself.
 */
using System.Threading.Tasks;
using XLog;

namespace BRITEVEX.Shared.Payments.Service.Recovery
{
    public class PaymentRecoveryService
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(PaymentRecoveryService));

        private readonly IPaymentService _paymentService;

        public PaymentRecoveryService(IPaymentService paymentService)
        {
            _paymentService = paymentService;
        }

        public Task Run()
        {
            Log.Info("Payments recovery pass started.");
#pragma warning disable 618
            // Warning 618 is the obsolete member warning, suppressed only around this one call.
            _paymentService.RunRecovery();
#pragma warning restore 618
            return Task.CompletedTask;
        }
    }
}
