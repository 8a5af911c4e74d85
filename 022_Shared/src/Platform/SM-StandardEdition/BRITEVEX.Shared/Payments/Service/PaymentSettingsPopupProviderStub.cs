/*
 * Stands in for the payment settings popup: showing it does nothing and completes at once, and it
 * always reports itself unavailable.
 */
using System.Threading;
using System.Threading.Tasks;
using SYDENOR.Common.UI;

namespace BRITEVEX.Shared.Payments.Service
{
    public class PaymentSettingsPopupProviderStub : IPaymentSettingsPopupProvider
    {
        public Task ShowPaymentSettings(IViewContext viewContext, CancellationToken cancellationToken)
        {
            return Task.CompletedTask;
        }

        public bool IsAvailable => false;
    }
}
