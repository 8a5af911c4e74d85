/*
 * A request-pipeline step for blocked requests. When a response fails with code -23, it parses the
 * response body as BlockedRequestErrorDto, publishes a BlockedRequestError event on SM.Arena
 * carrying only the support id, and returns the failed response. Other failures return whatever
 * response was obtained.
 */
using System;
using System.Threading.Tasks;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Exceptions;
using ApiCommunication.Network;
using EventBus;
using BRITEVEX.Arena.Login.Maintenance;
using JsonConvert = JsonParser.Implementation.JsonConvert;

namespace BRITEVEX.Arena.Maintenance
{
    public class BlockedRequestConveyorStep : IRequestConveyorStep
    {
        private readonly IEventBusService _eventBus;

        public BlockedRequestConveyorStep(IEventBusService eventBus)
        {
            _eventBus = eventBus;
        }
        
        public async Task<ApiResponse<T>> Process<T>(Func<Task<ApiResponse<T>>> func,
            RequestExecutionParams reqParams)
        {
            ApiResponse<T> response = null;
            try
            {
                response = await func();
                response.EnsureSuccess();
                return response;
            }
            catch (ApiResponseException e) when (e.ErrorCode == -23)
            {
                // The body's service map must hold a support_id entry, or the dictionary indexer
                // throws KeyNotFoundException out of this handler.
                var blockMessage = JsonConvert.DeserializeObject<BlockedRequestErrorDto>(response.HttpResponse.GetResult());
                _eventBus.Publish(
                    "SM.Arena",
                    "BlockedRequestError",
                    new BlockedRequestErrorDto() { SupportId = Convert.ToString(blockMessage.service["support_id"]) }
                );
                
                // The failed response is returned, not thrown, so callers see the error on the
                // response itself.
                return response;
            }
            catch (Exception)
            {
                return response;
            }
        }
    }
}
