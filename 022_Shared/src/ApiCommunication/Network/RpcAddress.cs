/*
 * Describes one RPC endpoint: the communicator that parses it, the method path, the HTTP method,
 * the payload placement and extra headers. It also holds flags read by ApiRequestManager, the
 * client configurator and the retry step. Identity fields are readonly, but the flags can change
 * after construction through the With methods.
 */
using System;
using System.Collections.Generic;
using ApiCommunication.API.Infra.Communicators;
using Core.Http;

namespace ApiCommunication.Network
{
    public class RpcAddress
    {
        public readonly IServerCommunicator ServerCommunicator;
        public readonly string RpcMethod;
        public readonly RequestPlacement RequestPlacement;
        public readonly HttpMethod HttpMethod;
        public readonly IDictionary<string, string> Headers;

        /// <summary>
        /// NoCache is read by CacheControlHttpClientConfigurator and ExpectNonSuccessStatusCode by
        /// the retry step. ExpectNullData, Timeout and CloseConnection are read by
        /// ApiRequestManager.
        /// </summary>
        public bool NoCache { get; private set; }
        public bool ExpectNonSuccessStatusCode { get; private set; }
        public bool ExpectNullData { get; private set; }
        public TimeSpan Timeout { get; private set; }
        public bool CloseConnection { get; private set; }

        /// <summary>
        /// Defaults to POST with the default placement. Flags stay false and Timeout stays zero,
        /// which leaves the client's own timeout untouched.
        /// </summary>
        public RpcAddress(IServerCommunicator serverCommunicator, string rpcMethod,
            RequestPlacement requestPlacement = default(RequestPlacement), HttpMethod httpMethod = HttpMethod.Post,
            IDictionary<string, string> headers = null)
        {
            ServerCommunicator = serverCommunicator;
            RpcMethod = rpcMethod;
            RequestPlacement = requestPlacement;
            HttpMethod = httpMethod;
            Headers = headers;
        }

        public RpcAddress(IServerCommunicator serverCommunicator, string rpcMethod, RequestPlacement requestPlacement,
            HttpMethod httpMethod, bool noCache, bool expectNonSuccessStatusCode, bool expectNullData, TimeSpan timeout,
            bool closeConnection, IDictionary<string, string> headers)
            : this(serverCommunicator, rpcMethod, requestPlacement, httpMethod, headers)
        {
            NoCache = noCache;
            ExpectNonSuccessStatusCode = expectNonSuccessStatusCode;
            ExpectNullData = expectNullData;
            Timeout = timeout;
            CloseConnection = closeConnection;
        }

        /// <summary>
        /// Each With method sets its flag on this same instance and returns it, so a shared
        /// address, such as one held in a static field, changes for every caller.
        /// </summary>
        public RpcAddress WithNoCache()
        {
            NoCache = true;
            return this;
        }

        public RpcAddress WithExpectNonSuccessStatusCode()
        {
            ExpectNonSuccessStatusCode = true;
            return this;
        }

        public RpcAddress WithExpectNullData()
        {
            ExpectNullData = true;
            return this;
        }

        /// <summary>
        /// Used in log lines; a null communicator yields ":method".
        /// </summary>
        public override string ToString()
        {
            return $"{ServerCommunicator?.Name}:{RpcMethod}";
        }
    }
}
