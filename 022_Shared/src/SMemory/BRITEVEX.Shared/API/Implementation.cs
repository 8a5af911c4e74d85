/*
 * Part of the lobby API client. One helper runs a request and keeps the maintenance state in step
 * with the server's answer, and one private call fetches contest winnings recorded since a given
 * time. The helper switches maintenance off after any successful response, and on only when the
 * failure carries the maintenance error code.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using JetBrains.Annotations;
using Evtero;
using Newtonsoft.Json;
using BRITEVEX.Shared.API.Dto;
using BRITEVEX.Shared.API.Dto.TeamTournaments;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.API.Model;
using BRITEVEX.Shared.API.Model.BurstSale;
using BRITEVEX.Shared.API.Model.Clan;
using BRITEVEX.Tournamania.API.Contest.Dto;
using BRITEVEX.Shared.API.Model.Conversion;
using BRITEVEX.Shared.API.Model.Decoy;
using BRITEVEX.Shared.API.Model.Dto;
using BRITEVEX.Shared.API.Model.Events.TriviaFiesta;
using BRITEVEX.Shared.API.Model.Gifts;
using BRITEVEX.Shared.API.Model.Lootbox;
using BRITEVEX.Shared.API.Model.PiggyBank;
using BRITEVEX.Shared.API.Model.PremiumPass;
using BRITEVEX.Shared.Common.Extensions;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.Monads;
using BRITEVEX.Shared.Monitoring;
using BRITEVEX.Shared.Monitoring.Reporting;
using BRITEVEX.Shared.Security;
using BRITEVEX.Shared.Utils;

namespace BRITEVEX.Shared.API
{
    public partial class LobbyApi : LobbyRawApi, IPersonalOffersServiceApi, IPiggyBankServiceApi, IPromotionsApi,
        IPaymentServiceApi, IGiftApi, IContestApi
    {
        /// <summary>
        /// Only ApiResponseException is caught here, so any other exception passes straight through
        /// with no log entry and no change to the maintenance state.
        /// </summary>
        private async Task<T> MakeMaintenanceAwareRequest<T>([NotNull] RpcAddress rpcAddress, [CanBeNull] Func<object> requestFunc,
            bool withSilentReconnect)
            where T : class
        {
            try
            {
                T response = await MakeRequestWithSilentReconnect<T>(rpcAddress, requestFunc, withSilentReconnect);

                // This runs only after the await succeeds, so the first success after a
                // maintenance failure switches the flag back off.
                SwitchMaintenance(false);

                return response;
            }
            catch (ApiResponseException apiResponseException)
            {
                Log.Warn(
                    LogCategory.Network | LogCategory.Api,
                    string.Format(
                        "Unable to make request to {0} with silentReconnect: {1}",
                        rpcAddress.RpcMethod,
                        withSilentReconnect
                    ),
                    apiResponseException
                );

                // Any other API error code leaves the maintenance state as it was.
                if (apiResponseException.ErrorCode == ApiErrorCode.MaintenanceMode)
                    SwitchMaintenance(true);

                // A bare throw keeps the original stack trace, so callers still see the failure
                // after the log and flag update.
                throw;
            }
        }

        [ItemNotNull]
        private async Task<ContestWinningResponse> GetWinningsHistorySince(long time)
        {
            // The time is sent unchanged as TimeInMillis, so callers must already pass
            // milliseconds. ConfigureAwait(false) lets the continuation run off the captured
            // context.
            return await MakeRequest<ContestWinningResponse>(
                LobbyRawApi.GetWinningsHistorySinceRpc,
                () => new GetWinningsHistorySinceRequest(
                    new GetWinningsHistorySinceRequest.Model
                    {
                        TimeInMillis = time
                    }
                ),
                true
            ).ConfigureAwait(false);
        }
    }
}
