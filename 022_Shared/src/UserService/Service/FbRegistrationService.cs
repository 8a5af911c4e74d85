/*
 * Registers a user with the Facebook registration service. It wraps an access token in a request
 * body, posts it as JSON through the request conveyor, and returns the response holding the login
 * token that LoginService then logs in with.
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
    public class FbRegistrationService : IFbRegistrationService
    {
        /// <summary>
        /// The address is built once for the class: a POST to the mobile access-token registration
        /// path, with the request in the body and the default headers.
        /// </summary>
        private static readonly RpcAddress RegisterRpc = new RpcAddress(ServerCommunicator.FbRegistrationService, "registration/mobile/accesstoken", RequestPlacement.Body, HttpMethod.POST, UserServiceUtils.CreateDefaultHeaders());

        private readonly IRequestConveyor _requestConveyor;

        public FbRegistrationService(IRequestConveyor requestConveyor)
        {
            _requestConveyor = requestConveyor;
        }

        public async Task<RegisterResponse> Register(string acceesToken)
        {
            RegisterFbRequest request = CreateRequest(acceesToken);
            return await MakeRequest(request);
        }

        private RegisterFbRequest CreateRequest(string accessToken)
        {
            var request = new RegisterFbRequest()
            {
                facebookAccessToken = accessToken
            };

            return request;
        }

        private async Task<RegisterResponse> MakeRequest(RegisterFbRequest request)
        {
            // The lambda supplies the body, which is serialized with Json.NET. Only the Data of
            // the conveyor's result is returned, and ConfigureAwait(false) lets the continuation
            // run off the caller's context.
            return (await _requestConveyor.MakeRequestSafe<RegisterResponse>(RegisterRpc, () => request, new RequestExecutionParams(), JsonConvert.SerializeObject, "application/json").ConfigureAwait(false)).Data;
        }
    }
}
