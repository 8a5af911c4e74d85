/*
 * Sends favorites requests to the machines service through the request conveyor: fetching the ids
 * of favorite machines, adding machines and removing them. Every request carries the user id and
 * session id from the current game session. Add and remove send their machine ids as a single
 * comma-separated field and use a JSON content type, while the ids query is sent form-urlencoded.
 */
using System.Threading.Tasks;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Network;
using Core.Http;
using SYDENOR.Common.Dal.Communicators;
using SYDENOR.Common.Dal.Model.UniformRequest;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Shared.Favorites.API
{
    public class FavoritesApi : IFavoritesApi
    {
        private readonly GameSession _gameSession;
        private readonly IRequestConveyor _requestConveyor;

        /// <summary>
        /// The ids query is a GET to favorites/ids that yields an int array; add and remove are
        /// POSTs to favorites and favorites/delete, and both are marked WithExpectNullData.
        /// </summary>
        private static readonly RpcAddress GetFavoritesMachinesIdsRpc =
            new RpcAddress(ServerCommunicator.MachinesService, "favorites/ids", RequestPlacement.Body, HttpMethod.Get);

        private static readonly RpcAddress AddMachineToFavoritesRpc =
            new RpcAddress(ServerCommunicator.MachinesService, "favorites", RequestPlacement.Body, HttpMethod.Post)
                .WithExpectNullData();

        private static readonly RpcAddress RemoveMachineFromFavoritesRpc =
            new RpcAddress(ServerCommunicator.MachinesService, "favorites/delete", RequestPlacement.Body, HttpMethod.Post)
                .WithExpectNullData();

        public FavoritesApi(GameSession gameSession, IRequestConveyor requestConveyor)
        {
            _gameSession = gameSession;
            _requestConveyor = requestConveyor;
        }


        public async Task<int[]> GetFavoritesMachinesIds()
        {
            // The field lambda reads the session when the conveyor invokes it, not when this
            // method is called, so it uses whichever session is current at that moment.
            return await _requestConveyor.MakeRequest<int[]>(GetFavoritesMachinesIdsRpc,
                    () => new UniformRequest()
                        .WithUserIdCamelCase(_gameSession.Session.UserId)
                        .WithSessionIdCamelCase(_gameSession.Session.SessionId)
                        .Fields,
                    new RequestExecutionParams(true),
                    null,
                    "application/x-www-form-urlencoded")
                .ConfigureAwait(false);
        }

        public async Task AddMachinesToFavorite(int[] machineIds)
        {
            // Returns no value to the caller; failures surface only as exceptions from the
            // conveyor.
            await _requestConveyor.MakeRequest<object>(AddMachineToFavoritesRpc,
                    () => new UniformRequest()
                        .WithUserIdCamelCase(_gameSession.Session.UserId)
                        .WithSessionIdCamelCase(_gameSession.Session.SessionId)
                        .WithField("machineIds", machineIds == null
                            ? null
                            : string.Join(",", machineIds))
                        .Fields,
                    new RequestExecutionParams(true),
                    null,
                    "application/json")
                .ConfigureAwait(false);
        }

        public async Task RemoveMachinesFromFavorite(int[] machineIds)
        {
            // Builds the same fields as AddMachinesToFavorite but sends them to the delete
            // address.
            await _requestConveyor.MakeRequest<object>(RemoveMachineFromFavoritesRpc,
                    () => new UniformRequest()
                        .WithUserIdCamelCase(_gameSession.Session.UserId)
                        .WithSessionIdCamelCase(_gameSession.Session.SessionId)
                        .WithField("machineIds", machineIds == null
                            ? null
                            : string.Join(",", machineIds))
                        .Fields,
                    new RequestExecutionParams(true),
                    null,
                    "application/json")
                .ConfigureAwait(false);
        }
    }
}
