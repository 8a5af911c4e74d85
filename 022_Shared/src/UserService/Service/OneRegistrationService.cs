/*
 * Registers a user with the One registration service. It wraps the access token in a request body,
 * posts it as JSON through the request conveyor to the registration path, and returns the result's
 * Data, which holds the login token LoginService logs in with.
 */
using ApiCommunication.API.Infra.Communicators;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Network;
using Core.Http;
using Newtonsoft.Json;
using SYDENOR.Common.Dal.Communicators;
using BRITEVEX.Shared.UserService.Api.Dto;
using System;
using System.Threading.Tasks;

namespace BRITEVEX.Shared.UserService.Service
{
    public class OneRegistrationService : IOneRegistrationService
    {
        /// <summary>
        /// Built once for the class, as a POST with the request in the body and the default
        /// headers.
        /// </summary>
        private static readonly RpcAddress RegisterRpc = new RpcAddress(ServerCommunicator.OneRegistrationService, "registration", RequestPlacement.Body, HttpMethod.POST, UserServiceUtils.CreateDefaultHeaders());

        private readonly IRequestConveyor _requestConveyor;

        public OneRegistrationService(IRequestConveyor requestConveyor)
        {
            _requestConveyor = requestConveyor;
        }

        public async Task<RegisterResponse> Register(string acceesToken)
        {
            RegisterOneRequest request = CreateRequest(acceesToken);
            return (await _requestConveyor.MakeRequestSafe<RegisterResponse>(RegisterRpc, () => request, new RequestExecutionParams(), JsonConvert.SerializeObject, "application/json").ConfigureAwait(false)).Data;
        }

        private RegisterOneRequest CreateRequest(string accessToken)
        {
            RegisterOneRequest request = new RegisterOneRequest() 
            {
                accessToken = accessToken
            };

            return request;
        }
    }
}
