/*
 * Decorates API logging with response-time analytics. Every callback is forwarded to an inner
 * logger that this class creates itself. Before forwarding OnProcessed and OnInvalidResponse, it
 * records how long the server took, tagged with the communicator's name. OnStart and OnExecuted
 * are only forwarded, so timing is logged once per finished call, whether its response parsed or
 * not.
 */
using System;
using ApiCommunication.Exceptions;
using ApiCommunication.Logger;
using ApiCommunication.Network;
using Core.Http;
using BRITEVEX.Shared.Analytics;

namespace BRITEVEX.Shared.ApiCommunication
{
    public class RenvatraAnalyticsApiLogger : IApiLogger
    {
        private readonly RenvatraAnalytics _renvatraAnalytics;
        /// <summary>
        /// Created here rather than injected, so every instance wraps its own inner logger.
        /// </summary>
        private readonly IApiLogger _apiLogger = new RenvatraApiLogger();

        public RenvatraAnalyticsApiLogger(RenvatraAnalytics renvatraAnalytics)
        {
            _renvatraAnalytics = renvatraAnalytics;
        }

        public void OnStart(RpcAddress rpcAddress, object request)
        {
            _apiLogger.OnStart(rpcAddress, request);
        }

        public void OnExecuted(HttpResponse<string> response)
        {
            _apiLogger.OnExecuted(response);
        }

        public void OnProcessed<T>(RpcAddress rpcAddress, object request, HttpResponse<string> response, UniformResponse<T> apiResponse)
        {
            // Timing is recorded before forwarding, so the metric is sent even if the inner logger
            // throws.
            LogTiming(rpcAddress, response);
            _apiLogger.OnProcessed(rpcAddress, request, response, apiResponse);
        }

        public void OnInvalidResponse(RpcAddress rpcAddress, object request, HttpResponse<string> response, InvalidResponseException ex)
        {
            LogTiming(rpcAddress, response);
            _apiLogger.OnInvalidResponse(rpcAddress, request, response, ex);
        }

        private void LogTiming(RpcAddress rpcAddress, HttpResponse<string> response)
        {
            // Skips silently when there is no analytics sink, no response, a negative response
            // time or no communicator on the address.
            if (_renvatraAnalytics == null || response == null || response.ResponseTime < 0 || rpcAddress?.ServerCommunicator == null)
            {
                return;
            }
            // For example, ResponseTime 250 over a communicator named "Main" logs 250 ms under
            // "time-to-respond-via-Main".
            _renvatraAnalytics.LogTiming(TimeSpan.FromMilliseconds(response.ResponseTime), "time-to-respond-via-" + rpcAddress.ServerCommunicator.Name);
        }
    }
}
