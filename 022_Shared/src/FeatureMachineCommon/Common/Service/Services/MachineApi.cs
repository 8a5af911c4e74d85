/*
 * Sends the two machine calls to the server through the request conveyor. A GET to the machine's
 * preview path yields a StateDto, and a POST to its spin path yields a SpinResultDto. Both calls
 * target the same server communicator and placement, carry the session and user id from the game
 * session, and pass the form-URL-encoded media type.
 */
using System;
using System.Threading.Tasks;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Network;
using SYDENOR.Common.Dal.Model.UniformRequest;
using BRITEVEX.Contracts.Session;
using BRITEVEX.FeatureMachineCommon.Common.Service.Dto;

namespace BRITEVEX.FeatureMachineCommon.Common.Service.Services
{
    public class MachineApi : IMachineApi
    {
        private const string FormUrlEncodedMediaType = "application/x-www-form-urlencoded";

        private readonly IRequestConveyor _requestConveyor;
        private readonly IGameSession _gameSession;

        public MachineApi(IRequestConveyor requestConveyor, IGameSession gameSession)
        {
            _requestConveyor = requestConveyor;
            _gameSession = gameSession;
        }

        /// <inheritdoc cref="IMachineApi.ExecuteGetStateRequest"/>
        public Task<StateDto> ExecuteGetStateRequest(string machineId)
        {
            // The machine id goes into the path as given; for the id "m1" the path is
            // machine/m1/preview.
            var requestDescriptor = new RpcAddress
                (SYDENOR.Common.Dal.Communicators.ServerCommunicator.AceMachine,
                    $"machine/{machineId}/preview",
                    Core.Http.RequestPlacement.EventServer,
                    Core.Http.HttpMethod.Get);

            // The former is a lambda, so the session and user ids are read when the conveyor calls
            // it, not when this method runs.
            Func<object> requestFormer = () => { return new UniformRequest().WithSessionIdUnderscore(_gameSession.SessionId).WithUserIdUnderscore(_gameSession.UserId); };

            return _requestConveyor.MakeRequest<StateDto>(requestDescriptor, requestFormer, new RequestExecutionParams(true),
                null, FormUrlEncodedMediaType);
        }

        /// <inheritdoc cref="IMachineApi.ExecutePostSpinRequest"/>
        public Task<SpinResultDto> ExecutePostSpinRequest(string machineId)
        {
            var requestDescriptor = new RpcAddress
            (
                SYDENOR.Common.Dal.Communicators.ServerCommunicator.AceMachine,
                $"machine/{machineId}/spin",
                Core.Http.RequestPlacement.EventServer,
                Core.Http.HttpMethod.Post
            );

            Func<object> requestFormer = () => { return new UniformRequest().WithSessionIdUnderscore(_gameSession.SessionId).WithUserIdUnderscore(_gameSession.UserId); };

            // Same request shape as the state call apart from the POST method, the spin path and
            // the false flag to RequestExecutionParams.
            return _requestConveyor.MakeRequest<SpinResultDto>(requestDescriptor, requestFormer, new RequestExecutionParams(false), null,
                FormUrlEncodedMediaType);
        }
    }
}
