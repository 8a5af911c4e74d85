/*
 * Runs payment recovery once on request, then, when the setting allows it, repeats it in the
 * background at a fixed interval until disposed. Run awaits the first pass and starts the loop
 * without awaiting it, so callers continue once that pass ends. Dispose cancels the shared token,
 * which stops the loop during its wait or before its next pass.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using InAppPurchases;
using XLog;

namespace BRITEVEX.Shared.Payments.Service.Recovery
{
    public class PaymentsRecoveryRunService : IPaymentsRecoveryRunService, IDisposable
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(PaymentsRecoveryRunService));
        private readonly IPaymentsRecoverySettings _paymentsRecoverySettings;
        private readonly PaymentRecoveryService _paymentRecoveryService;
        private readonly CancellationTokenSource _disposeTokenSource;
        private readonly CancellationToken _disposeToken;

        public PaymentsRecoveryRunService(IPaymentsRecoverySettings paymentsRecoverySettings,
            PaymentRecoveryService paymentRecoveryService)
        {
            _paymentsRecoverySettings = paymentsRecoverySettings;
            _paymentRecoveryService = paymentRecoveryService;

            _disposeTokenSource = new CancellationTokenSource();
            _disposeToken = _disposeTokenSource.Token;
        }

        public void Dispose()
        {
            _disposeTokenSource.Cancel();
        }

        public async Task Run()
        {
            await _paymentRecoveryService.Run();
            if (_paymentsRecoverySettings.RecoveryLoopEnabled)
            {
                // Started on the thread pool and not awaited; the loop's own catch handles its
                // cancellation.
                Task.Run(RunRecoveryInLoop);
            }
        }

        private async Task RunRecoveryInLoop()
        {
            var token = _disposeToken;

            try
            {
                token.ThrowIfCancellationRequested();
                while (true)
                {
                    token.ThrowIfCancellationRequested();
                    // The interval is read on each pass, so a changed setting applies from the
                    // next wait. Example: 60 seconds means each pass starts about a minute after
                    // the last one finishes.
                    await Task.Delay(TimeSpan.FromSeconds(_paymentsRecoverySettings.RecoveryLoopIntervalSec), token);
                    token.ThrowIfCancellationRequested();
                    await _paymentRecoveryService.Run();
                }
            }
            catch (OperationCanceledException)
            {
                Log.Info("Loop recovery cancelled.");
            }
        }
    }
}
