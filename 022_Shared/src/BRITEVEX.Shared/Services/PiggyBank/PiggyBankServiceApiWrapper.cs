/*
 * Wraps the piggy bank API calls with logging and failure handling, so callers get null or default
 * instead of exceptions for handled failures. GetPiggyBank and MarkPiggyBankPopupShown are built
 * as Exec blocks whose execution strategies supply default as the fallback result. The popup
 * marker also passes through RetryIfNoInternetWithPopup, which receives the view context and stop
 * token. The payment token call catches AppException itself and returns null.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Core;
using SYDENOR.Common;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.Model.PiggyBank;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Logging;
using XLog;

namespace BRITEVEX.Shared.PiggyBank.Service
{
    public class PiggyBankServiceApiWrapper
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("PiggyBankServiceApiWrapper");
        private readonly IPiggyBankServiceApi _api;
        private readonly ExecutionStrategies _executionStrategies;

        public PiggyBankServiceApiWrapper(IPiggyBankServiceApi api, ExecutionStrategies executionStrategies)
        {
            this._api = api;
            _executionStrategies = executionStrategies;
        }

        public async Task<GetPiggyBankResponse> GetPiggyBank()
        {
            Log.Info(LogCategory.Feature | LogCategory.Api, "Retrieving Piggy bank...");

            // A default result reaches PiggyBankService as null, which it treats as a failed
            // fetch.
            var result = await Exec.AsyncBlock(() => this._api.GetPiggyBank())
                                   .With(func => _executionStrategies.ReturnOnRecoverableException(func, default))
                                   .Build();

            return result;
        }

        public async Task<string> GetPiggyBankPaymentToken()
        {
            Log.Info(LogCategory.Feature | LogCategory.Api, "Retrieving Piggy bank payment token");
            try
            {
                var result = await this._api.GetPiggyBankPaymentToken();
                // Only the token string is passed on; the rest of the response is discarded.
                return result.token;
            }
            catch (AppException ex)
            {
                Log.Error(LogCategory.Feature | LogCategory.Api, "Failed to retrieve piggy bank payment token", ex);
                // Only AppException is turned into null; any other exception reaches the caller.
                return null;
            }
        }

        public async Task<MarkPiggyBankPopupShownResponse> MarkPiggyBankPopupShown(IViewContext viewContext, CancellationToken stopToken)
        {
            // Strategies are layered in With order: the no-internet strategy gets the view context
            // and stop token, and a recoverable failure yields default.
            return await Exec.AsyncBlock(() => this._api.MarkPiggyBankPopupShown())
                             .With(func => _executionStrategies.RetryIfNoInternetWithPopup(func, viewContext, null, stopToken))
                             .With(func => _executionStrategies.ReturnOnRecoverableException(func, default))
                             .Build();
        }
    }
}
