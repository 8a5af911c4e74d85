/*
 * Fills in the extra data that a payment method needs before a purchase starts. Only the Appland
 * method needs anything: a session token is fetched from the payment API and its authToken is
 * stored on the extra. Every other method is left untouched and only logged.
 */
using XLog;
using Core;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.Shared.API;
using System.Threading.Tasks;

namespace BRITEVEX.Shared.Payments.Service
{
    public class PaymentExtraPreparer
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(PaymentExtraPreparer));
        private readonly IPaymentServiceApi _api;
        private readonly PaymentSettings _settings;

        public PaymentExtraPreparer(IPaymentServiceApi api, PaymentSettings settings)
        {
            _api = api;
            _settings = settings;
        }

        public async Task Prepare(PaymentExtra extra, PaymentMethod paymentMethod)
        {
            if (paymentMethod == PaymentMethod.Appland)
            {
                // An AppException is logged as a warning and swallowed, so AuthToken keeps its
                // previous value and the purchase continues. Other exception types propagate to
                // the caller.
                try
                {
                    Log.Info($"Requesting authToken for PRAS payment");
                    var tokenResponse = await _api.GetSessionToken();
                    extra.AuthToken = tokenResponse.authToken;
                }
                catch (AppException ex)
                {
                    Log.Warn($"Failed to get session auth token", ex);
                }
            }
            else
            {
                Log.Info($"Payment method {paymentMethod}, no preparation needed");
            }
        }
    }
}
