/*
 * Calls the V2 bonus game endpoints under "client/v2/game" on a communicator built once in the
 * constructor from the "stage_data:bonuscore_service_path" key with the Simple type. Preview and
 * play are generic, so callers pick a result type derived from the V2 DTOs and ask the conveyor
 * for it. Every request carries UniformRequest fields built by a factory from the session's user
 * and session ids, as in V1.
 */
using System;
using System.Threading.Tasks;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.API.Infra.Parsing;
using ApiCommunication.Network;
using BonusGame.Api.Model.Dto;
using BonusGame.Api.Model.Dto.V2;
using Core.Http;
using SYDENOR.Common.Dal.Model.UniformRequest;
using SYDENOR.Common.Dto;
using BRITEVEX.Contracts.Api;
using BRITEVEX.Contracts.Session;

namespace BonusGame.Api.Service.V2
{
    public class BonusGameServiceV2Api : IBonusGameServiceV2Api
    {
        private const string BonusGameEndPoint = "client/v2/game";
        private readonly IGameSession _gameSession;
        private readonly IRequestConveyor _requestConveyor;
        private readonly ApiCommunication.API.Infra.Communicators.IServerCommunicator _serverCommunicator;

        public BonusGameServiceV2Api(IGameSession gameSession, IRequestConveyor requestConveyor, IServerCommunicatorBuilder serverCommunicatorBuilder)
        {
            _gameSession = gameSession;
            _requestConveyor = requestConveyor;
            _serverCommunicator = serverCommunicatorBuilder.Build("stage_data:bonuscore_service_path", ServerCommunicatorType.Simple);
        }

        public Task<T> GetGamePreview<T>(string gameUid, bool retry = true) where T: BonusGameApiPreviewV2Dto
        {
            // The path is built by concatenation, e.g. gameUid "g1" gives GET
            // client/v2/game/preview/g1, and a null gameUid gives client/v2/game/preview/.
            var address = new RpcAddress(_serverCommunicator, "client/v2/game/preview/" + gameUid, RequestPlacement.Path, HttpMethod.GET);
            return _requestConveyor.MakeRequest<T>(address, GetCommonRequestConfig(), new RequestExecutionParams(retry));
        }

        public Task<T> PlayBonusGame<T>(string gameUid, int pickedItemId, bool retry = true) where T: BonusGameApiPlayV2Dto
        {
            // Only this method uses BonusGameEndPoint, e.g. gameUid "g1" and item 3 give POST
            // client/v2/game/play/g1/3.
            var address = new RpcAddress(_serverCommunicator, $"{BonusGameEndPoint}/play/{gameUid}/{pickedItemId}", RequestPlacement.Path, HttpMethod.POST);
            return _requestConveyor.MakeRequest<T>(address, GetCommonRequestConfig(), new RequestExecutionParams(retry));
        }

        public Task<BonusGameApiDescriptionDto> GetBonusGameInfos(string gameType, bool retry = true)
        {
            // Returns the same description DTO as V1, with the path prefix written literally.
            var address = new RpcAddress(_serverCommunicator, $"client/v2/game/{gameType}", RequestPlacement.Path, HttpMethod.GET);
            return _requestConveyor.MakeRequest<BonusGameApiDescriptionDto>(address, GetCommonRequestConfig(), new RequestExecutionParams(retry));
        }

        private Func<Object> GetCommonRequestConfig()
        {
            return () => new UniformRequest()
                .WithUserIdUnderscore(_gameSession.UserId)
                .WithSessionIdUnderscore(_gameSession.SessionId)
                .Fields;
        }
    }
}
