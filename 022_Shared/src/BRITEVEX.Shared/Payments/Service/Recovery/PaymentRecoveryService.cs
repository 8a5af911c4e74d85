using System.Threading.Tasks;
using XLog;

namespace BRITEVEX.Shared.Payments.Service.Recovery
{
    /// <summary>
    /// One pass of the recovery of purchases left unfinished (paid in the store, not yet verified by the server or
    /// not yet fulfilled), as PaymentsRecoveryRunService runs it at the arena's start and then in its loop: the
    /// payment service's own recovery flow (the one ArenaController starts), which runs once the service has
    /// initialized and does nothing while another pass is running. What it recovers or loses reaches
    /// PaymentRecoverMonitor through the service's PurchaseRecovered and PurchaseRecoverFailed events.
    /// </summary>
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
            _paymentService.RunRecovery();
#pragma warning restore 618
            return Task.CompletedTask;
        }
    }
}
