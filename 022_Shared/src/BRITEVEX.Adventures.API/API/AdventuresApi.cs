/*
 * Client for the adventures server endpoints. Each public method hands the shared request conveyor
 * an RPC address and a factory that builds the request fields, then returns the conveyor's task
 * typed to the expected DTO. Every request carries the user id and session id from the game
 * session, and the two single-mission calls also add the mission id as text. Nothing is cached
 * here: each call goes through the conveyor again.
 */
using System.Threading.Tasks;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Network;
using Core.Http;
using SYDENOR.Common.Dal.Communicators;
using SYDENOR.Common.Dal.Model.UniformRequest;
using BRITEVEX.Adventures.API.Dto;
using BRITEVEX.Adventures.API.Dto.ShortInfo;
using BRITEVEX.Adventures.API.Dto.FullInfo;
using BRITEVEX.Contracts.Session;

namespace BRITEVEX.Adventures.API.API
{
    public class AdventuresApi : IAdventuresApi
    {
        private readonly IGameSession _gameSession;
        private readonly IRequestConveyor _requestConveyor;

        public AdventuresApi(IGameSession gameSession, IRequestConveyor requestConveyor)
        {
            _gameSession = gameSession;
            _requestConveyor = requestConveyor;
        }

        public Task<MissionInfoDto[]> GetMissionsShortInfo()
        {
            // The fields are built inside a lambda, so the user and session ids are read from the
            // game session whenever the conveyor invokes it, not when this method runs.
            return _requestConveyor.MakeRequest<MissionInfoDto[]>(GetAdventuresShortInfoRpc,
                () => new UniformRequest().WithUserIdCamelCase(_gameSession.UserId)
                    .WithSessionIdCamelCase(_gameSession.SessionId)
                    .Fields, new RequestExecutionParams());
        }

        public Task<MissionFullInfoDto> GetMissionsFullInfo(long id)
        {
            return _requestConveyor.MakeRequest<MissionFullInfoDto>(GetAdventuresFullInfoRpc,
                () => new UniformRequest().WithUserIdCamelCase(_gameSession.UserId)
                    .WithSessionIdCamelCase(_gameSession.SessionId)
                    .WithField("missionId", id.ToString())
                    .Fields, new RequestExecutionParams());
        }

        public Task<ProceedResultDto> ProceedWithMission(long id)
        {
            // Sends the same fields to the same "mission" name as GetMissionsFullInfo. Only the
            // RPC address differs, by WithExpectNullData.
            return _requestConveyor.MakeRequest<ProceedResultDto>(ProceedWithMissionRpc,
                () => new UniformRequest().WithUserIdCamelCase(_gameSession.UserId)
                    .WithSessionIdCamelCase(_gameSession.SessionId)
                    .WithField("missionId", id.ToString())
                    .Fields, new RequestExecutionParams());
        }

        /// <summary>
        /// Addresses are built once and shared by every instance. All three target the Adventures
        /// communicator and place the request in the body.
        /// </summary>
        private static readonly RpcAddress GetAdventuresShortInfoRpc = new RpcAddress(ServerCommunicator.Adventures,
            "missionsInfo", RequestPlacement.Body);

        private static readonly RpcAddress GetAdventuresFullInfoRpc = new RpcAddress(ServerCommunicator.Adventures,
            "mission", RequestPlacement.Body);

        private static readonly RpcAddress ProceedWithMissionRpc = new RpcAddress(ServerCommunicator.Adventures,
            "mission", RequestPlacement.Body).WithExpectNullData();
    }
}
