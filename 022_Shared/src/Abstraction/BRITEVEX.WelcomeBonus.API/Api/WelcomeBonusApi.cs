/*
 * Sends the current user's welcome-bonus requests to a server whose communicator is built once in
 * the constructor from the "stage_data:welcome_bonus_service_path" key with the Common type. Both
 * calls put "client-api/{UserId}" in the path and call WithExpectNonSuccessStatusCode on the
 * address. Both go through the shared request conveyor with the same execution parameters and a
 * factory that yields an empty object, serialized by Json.NET. The eligibility check passes no
 * HTTP method, while creation passes POST.
 */
using System.Threading.Tasks;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.API.Infra.Communicators;
using ApiCommunication.API.Infra.Parsing;
using ApiCommunication.Network;
using Core.Http;
using Newtonsoft.Json;
using BRITEVEX.Contracts.Api;
using BRITEVEX.Contracts.Session;

namespace BRITEVEX.WelcomeBonus.API.Api
{
    public class WelcomeBonusApi : IWelcomeBonusApi
    {
        private readonly IServerCommunicator _welcomeBonusCommunicator;
        private readonly IGameSession _gameSession;
        private readonly IRequestConveyor _requestConveyor;

        public WelcomeBonusApi(IServerCommunicatorBuilder serverCommunicatorBuilder, IGameSession gameSession, IRequestConveyor requestConveyor)
        {
            _gameSession = gameSession;
            _requestConveyor = requestConveyor;
            _welcomeBonusCommunicator = serverCommunicatorBuilder.Build("stage_data:welcome_bonus_service_path", ServerCommunicatorType.Common);
        }

        public Task<ApiResponse<string>> IsWelcomeBonusEligible()
        {
            // The user id is read from the session on every call, so a changed session affects the
            // next request.
            var address = new RpcAddress(_welcomeBonusCommunicator,
                                         $"client-api/{_gameSession.UserId}", 
                                         RequestPlacement.Path).WithExpectNonSuccessStatusCode();

            // Returns ApiResponse<string> rather than a parsed DTO, so the caller reads the
            // eligibility answer from the raw response.
            return _requestConveyor.MakeRawRequest<string>(address, 
                                   () => new object(), 
                                   new RequestExecutionParams(false, true), 
                                   true, 
                                   JsonConvert.SerializeObject);
        }

        public Task CreateWelcomeBonus()
        {
            var address = new RpcAddress(_welcomeBonusCommunicator,
                                         $"client-api/{_gameSession.UserId}",
                                         RequestPlacement.Path,
                                         HttpMethod.POST).WithExpectNonSuccessStatusCode();

            // The response is typed as object and handed back as a plain Task, so the caller can
            // only await completion.
            return _requestConveyor.MakeRawRequest<object>(address,
                                                           () => new object(),
                                                           new RequestExecutionParams(false, true),
                                                           true,
                                                           JsonConvert.SerializeObject);
        }
    }
}
