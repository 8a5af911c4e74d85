/*
 * Shows the payment-settings popup through the provider, using the given controller's view context
 * and its stop token, and returns that task to the caller.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Shared.Payments.Service;

namespace BRITEVEX.Shared.Payments.Controller
{
    public class ShowPaymentSettingsPopupCommand
    {
        private readonly IPaymentSettingsPopupProvider _paymentSettingsPopupProvider;

        public ShowPaymentSettingsPopupCommand(IPaymentSettingsPopupProvider paymentSettingsPopupProvider)
        {
            _paymentSettingsPopupProvider = paymentSettingsPopupProvider;
        }
        
        public Task Execute(ControllerBase controller)
        {
            // The controller's stop token lets the popup end when that controller stops.
            return _paymentSettingsPopupProvider.ShowPaymentSettings(controller.ViewContext, controller.StopToken);
        }
    }
}
