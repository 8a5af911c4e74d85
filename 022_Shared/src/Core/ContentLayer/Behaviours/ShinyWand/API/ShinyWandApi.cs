/*
 * Wraps the three wand server calls behind one communicator, which the constructor builds once
 * from a configuration key. Each call builds an RpcAddress on that communicator and a factory that
 * produces a UniformRequest carrying the user and session ids. It hands both to the request
 * conveyor with a form-urlencoded content type and returns the conveyor's typed task. The two
 * reads send their parameters in the body. ApplyCard puts the album and card into the path, sends
 * its parameters in the query with an explicit POST, and passes false instead of true to
 * RequestExecutionParams.
 */
using System.Threading.Tasks;
using ApiCommunication.API.Infra.Communicators;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Network;
using Core.Http;
using SYDENOR.Common.Dal.Model.UniformRequest;
using BRITEVEX.Contracts.Api;
using BRITEVEX.Contracts.Session;
using BRITEVEX.ShinyWand.Api.Model.Dto;

namespace BRITEVEX.ShinyWand.Api
{
    public class ShinyWandApi
    {
        public const string InfoEndpoint = "info";
        public const string AlbumsInfoEndpoint = "albums/info";
        /// <summary>
        /// Filled by ApplyCard with album id then card id; for example album 42 and card 7 give
        /// "album/42/card/7/apply".
        /// </summary>
        public const string ApplyEndpointTemplate = "album/{0}/card/{1}/apply";

        private readonly IGameSession _gameSession;
        private readonly IRequestConveyor _requestConveyor;
        private readonly IServerCommunicator _communicator;

        public ShinyWandApi(IServerCommunicatorBuilder serverCommunicatorBuilder, IGameSession gameSession, IRequestConveyor requestConveyor)
        {
            _gameSession = gameSession;
            _requestConveyor = requestConveyor;
            // Every call goes through this communicator, so all three endpoints are resolved
            // against the same service path.
            _communicator = serverCommunicatorBuilder.Build("stage_data:shiny_wand_service_path", ServerCommunicatorType.Simple);
        }

        public Task<ShinyWandUserStateDto> GetInfo()
        {
            var rpcAddress = new RpcAddress(_communicator, InfoEndpoint, RequestPlacement.Body);
            // The ids are read when the conveyor invokes this delegate rather than when GetInfo is
            // called, so they reflect the session at that moment.
            System.Func<object> buildRequestData = () => new UniformRequest()
                .WithUserIdCamelCase(_gameSession.UserId)
                .WithSessionIdCamelCase(_gameSession.SessionId);

            return _requestConveyor
                .MakeRequest<ShinyWandUserStateDto>(
                    rpcAddress,
                    buildRequestData,
                    new RequestExecutionParams(true),
                    contentType: "application/x-www-form-urlencoded"
                );
        }

        public Task<ShinyWandAlbumsInfoDto> GetAlbumsInfo()
        {
            var rpcAddress = new RpcAddress(_communicator, AlbumsInfoEndpoint, RequestPlacement.Body);
            System.Func<object> buildRequestData = () => new UniformRequest()
                .WithUserIdCamelCase(_gameSession.UserId)
                .WithSessionIdCamelCase(_gameSession.SessionId);

            return _requestConveyor
                .MakeRequest<ShinyWandAlbumsInfoDto>(
                    rpcAddress,
                    buildRequestData,
                    new RequestExecutionParams(true),
                    contentType: "application/x-www-form-urlencoded"
                );
        }

        /// <summary>
        /// Returns the same DTO type as GetAlbumsInfo, so a caller can treat the reply as a fresh
        /// albums snapshot.
        /// </summary>
        public Task<ShinyWandAlbumsInfoDto> ApplyCard(long albumId, int cardId)
        {
            var endpoint = string.Format(ApplyEndpointTemplate, albumId, cardId);
            // Unlike the reads, the parameters go in the query string and the method is set
            // explicitly to POST.
            var rpcAddress = new RpcAddress(_communicator, endpoint, RequestPlacement.Query, HttpMethod.Post);
            System.Func<object> buildRequestData = () => new UniformRequest()
                .WithUserIdCamelCase(_gameSession.UserId)
                .WithSessionIdCamelCase(_gameSession.SessionId);

            return _requestConveyor
                .MakeRequest<ShinyWandAlbumsInfoDto>(
                    rpcAddress,
                    buildRequestData,
                    new RequestExecutionParams(false),
                    contentType: "application/x-www-form-urlencoded"
                );
        }
    }
}
