/*
 * Fetches the UI placeholder configuration from the UI configuration communicator. The path is a
 * per-minute UTC rnd query string, and the address is marked no-cache.
 */
using System;
using System.Threading.Tasks;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Network;
using Core.Http;
using SYDENOR.Common.Dal.Communicators;
using BRITEVEX.Shared.API.Model.UiConfig;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Shared.API
{

    public class WithNoCacheUiConfiguration : IUiConfigurationApi
    {
        private readonly IRequestConveyor _requestConveyor;

        public WithNoCacheUiConfiguration(IRequestConveyor requestConveyor)
        {
            _requestConveyor = requestConveyor;
        }

        public async Task<UiConfigurationDto> GetConfiguration()
        {
            // prevent caching
            var rnd = $"?rnd={DateTime.Now.ToUniversalTime():yyyyMMddHHmm}";


            // The address is built per call because its path embeds the current rnd stamp, unlike
            // the static addresses in the other APIs.
            var rpc = new RpcAddress(
                ServerCommunicator.UiConfiguration,
                rnd,
                RequestPlacement.Forefront).WithNoCache();

            // The request body is an empty object; all variation is in the URL.
            object GetData() => new object();

            return await _requestConveyor.MakeRequest<UiConfigurationDto>(rpc, GetData, new RequestExecutionParams(true)).ConfigureAwait(false);
        }
    }
}
