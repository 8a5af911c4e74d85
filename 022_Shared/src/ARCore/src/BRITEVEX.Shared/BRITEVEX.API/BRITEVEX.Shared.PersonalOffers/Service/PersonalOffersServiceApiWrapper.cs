/*
 * Wraps the personal-offers service API so each call returns usable data or null. Each method logs
 * the request and runs the API call through Exec.AsyncBlock with the ReturnOnRecoverableException
 * strategy, given null as its fallback value. It then checks that the response and its data are
 * present, logs a warning and returns null otherwise. Callers must therefore handle a null result
 * from every method.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SYDENOR.Common.Utils;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.API.Model.PersonalOffers;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Logging;

namespace BRITEVEX.Shared.PersonalOffers.Service
{
    public class PersonalOffersServiceApiWrapper
    {
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("PersonalOffersServiceApiWrapper");

        private readonly IPersonalOffersServiceApi _api;

        private readonly ExecutionStrategies _executionStrategies;

        public PersonalOffersServiceApiWrapper(IPersonalOffersServiceApi api, ExecutionStrategies executionStrategies)
        {
            _api = api;
            _executionStrategies = executionStrategies;
        }

        public async Task<UserOffer[]> GetUserOffers()
        {
            Log.Info(LogCategory.Feature | LogCategory.Api, "Retrieving user offer...");

            // A null response, null Data or null userInitalData all give the same null result, so
            // callers cannot tell which part was missing.
            var response = await Exec.AsyncBlock(() => _api.GetPersonalOffersInitialData()).With(func => _executionStrategies.ReturnOnRecoverableException(func, null)).Build();
            if (response == null || response.Data == null || response.Data.userInitalData == null)
            {
                Log.Warn(LogCategory.Feature | LogCategory.Api, "Failed to retrieve user offer. Valuable data is empty in response");
                return null;
            }

            return response.Data.userInitalData;
        }

        public async Task<GameOfferResponse> CheckActiveOffer()
        {
            Log.Info(LogCategory.Feature | LogCategory.Api, "Checking active offer...");
            var response = await Exec.AsyncBlock(() => _api.CheckActiveOffer()).With(func => _executionStrategies.ReturnOnRecoverableException(func, null)).Build();

            // A zero offerId or zero timeToFinishInSeconds counts as no active offer: offerId 12
            // with 0 seconds left still returns null.
            if (response == null || response.Data == null || response.Data.offerId == 0 || response.Data.timeToFinishInSeconds == 0)
            {
                Log.Warn(LogCategory.Feature | LogCategory.Api, "Failed to check active offer. Valuable data is empty in response");
                return null;
            }

            return response.Data;
        }

        public async Task<GameOfferResponse> TriggerOffer(TriggerType triggerType, IEnumerable<long> offerIds)
        {
            Log.Info(LogCategory.Feature | LogCategory.Api, "Triggering offer...");
            var response = await Exec.AsyncBlock(() => _api.HandleTriggeredEvent(triggerType, offerIds)).With(func => _executionStrategies.ReturnOnRecoverableException(func, null)).Build();

            // Uses the same validation as CheckActiveOffer, so a triggered offer without an id or
            // remaining time is returned as null.
            if (response == null || response.Data == null || response.Data.offerId == 0 || response.Data.timeToFinishInSeconds == 0)
            {
                Log.Warn(LogCategory.Feature | LogCategory.Api, "Unable to trigger offer. Valuable data is empty in response");
                return null;
            }

            return response.Data;
        }
    }
}
