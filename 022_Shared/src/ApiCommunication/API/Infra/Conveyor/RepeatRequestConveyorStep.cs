/*
 * Retries a call whose response fails with a remote NoResponseException, up to three calls in all
 * with a delay between them. Any other failure, or the last failed attempt, is returned as the
 * response rather than thrown.
 */
using System;
using System.Threading.Tasks;
using ApiCommunication.Exceptions;
using ApiCommunication.Network;

namespace ApiCommunication.API.Infra.Conveyor
{
    public class RepeatRequestConveyorStep : IRequestConveyorStep
    {
        public const int MaxAttempts = 3;

        public TimeSpan RetryDelay { get; set; } = TimeSpan.FromSeconds(1);

        public async Task<ApiResponse<T>> Process<T>(Func<Task<ApiResponse<T>>> func, RequestExecutionParams reqParams)
        {
            var attempt = 1;
            while (true)
            {
                var response = await func().ConfigureAwait(false);
                try
                {
                    response.EnsureSuccess();
                    return response;
                }
                catch (NoResponseException e) when (reqParams.Retryable && !e.IsLocal && attempt < MaxAttempts &&
                                                    !(e.StatusCode.HasValue && response.RpcAddress.ExpectNonSuccessStatusCode))
                {
                    // A retry needs Retryable parameters, a non-local failure, and no HTTP status
                    // on an address that expects non-success codes. With MaxAttempts 3 and the
                    // default delay, that is at most two one-second waits.
                    attempt++;
                    await Task.Delay(RetryDelay).ConfigureAwait(false);
                }
                catch (Exception)
                {
                    return response;
                }
            }
        }
    }
}
