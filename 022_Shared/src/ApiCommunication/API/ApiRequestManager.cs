/*
 * Sends RPC calls over HTTP and turns replies into typed results. MakeRequest resolves the URI,
 * builds the request and applies per-address client settings. It then hands the body to the
 * address's server communicator for parsing and tells the logger about each stage. Transport
 * failure, an unparseable body, a disallowed error code and success each become an ApiResponse.
 * The shorter overloads differ only in which error codes count as success. SendRequest sends
 * prebuilt JSON requests, retries once and throws on failure.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using ApiCommunication.API.Infra;
using ApiCommunication.Exceptions;
using ApiCommunication.Logger;
using ApiCommunication.Network;
using Core.Http;
using Newtonsoft.Json;
using SYDENOR.Common.Network;

namespace ApiCommunication.API
{
    public class ApiRequestManager : IApiRequestManager
    {
        private const string JsonMediaType = "application/json";

        private readonly IDtoFormatter _dtoFormatter;
        private readonly HttpService _httpService;
        private readonly IApiUriResolver _uriResolver;
        private readonly IApiLogger _apiLogger;
        private readonly IHttpClientConfigurator _httpClientConfigurator;

        /// <summary>
        /// The cast to IApiUriResolver routes this call to the private constructor. Without it, the
        /// call would resolve to this same constructor.
        /// </summary>
        public ApiRequestManager(IDtoFormatter dtoFormatter, HttpService httpService, UriResolver uriResolver,
            IApiLogger apiLogger, IHttpClientConfigurator httpClientConfigurator)
            : this(dtoFormatter, httpService, (IApiUriResolver)uriResolver, apiLogger, httpClientConfigurator)
        {
        }

        private ApiRequestManager(IDtoFormatter dtoFormatter, HttpService httpService, IApiUriResolver uriResolver,
            IApiLogger apiLogger, IHttpClientConfigurator httpClientConfigurator)
        {
            _dtoFormatter = dtoFormatter;
            _httpService = httpService;
            _uriResolver = uriResolver;
            _apiLogger = apiLogger;
            _httpClientConfigurator = httpClientConfigurator;
        }

        /// <summary>
        /// Wraps the analytics object in an API logger and adds CacheControlHttpClientConfigurator,
        /// so NoCache addresses send no-cache headers.
        /// </summary>
        public ApiRequestManager(IDtoFormatter dtoFormatter, HttpService httpService, BRITEVEX.Shared.UriResolver uriResolver,
            BRITEVEX.Shared.Analytics.RenvatraAnalytics renvatraAnalytics)
            : this(dtoFormatter, httpService, uriResolver,
                new BRITEVEX.Shared.ApiCommunication.RenvatraAnalyticsApiLogger(renvatraAnalytics),
                new CacheControlHttpClientConfigurator())
        {
        }

        /// <summary>
        /// Error codes that the two-argument MakeRequest accepts like success, so a reply carrying
        /// one gets no ApiResponseException.
        /// </summary>
        public static readonly long[] IgnorableErrorCodes = { -705L };

        public async Task<T> MakeRequest<T>(RpcAddress rpcAddress, object request) where T : class
        {
            var response = await MakeRequest<T>(rpcAddress, request, false, IgnorableErrorCodes, null, RequestContentType.Encoded).ConfigureAwait(false);
            return response.GetResult().Data;
        }

        /// <summary>
        /// Only the codes passed in count as success. With none, any non-success code gets an
        /// exception attached.
        /// </summary>
        public async Task<BRITEVEX.Shared.API.Infra.UniformResponse<T>> MakeSafeRequest<T>(RpcAddress rpcAddress, object request, params long[] allowedErrorCodes) where T : class
        {
            var response = await MakeRequest<T>(rpcAddress, request, false, allowedErrorCodes, null, RequestContentType.Encoded).ConfigureAwait(false);
            return response.GetResult();
        }

        /// <summary>
        /// Passes ignoreErrorCodes true, so server error codes attach no exception; HTTP and parse
        /// failures still do.
        /// </summary>
        public Task<ApiResponse<T>> MakeRawRequest<T>(RpcAddress rpcAddress, object request) where T : class
        {
            return MakeRequest<T>(rpcAddress, request, true, new long[0], null, RequestContentType.Encoded);
        }

        public async Task<ApiResponse<T>> MakeRequest<T>(RpcAddress rpcAddress, object request, bool ignoreErrorCodes,
            long[] allowedErrorCodes, Func<object, string> createQuery, string mediaType)
        {
            _apiLogger.OnStart(rpcAddress, request);

            var uri = _uriResolver.Resolve(rpcAddress);
            var httpRequest = CreateHttpRequest(rpcAddress, uri, request, createQuery, mediaType);
            var response = await _httpService.GetStringResponse(httpRequest,
                configureClient: client =>
                {
                    // Address headers are applied first, then timeout and connection close, and
                    // the configurator last, so it can overwrite any of them.
                    if (rpcAddress.Headers != null)
                        foreach (var header in rpcAddress.Headers)
                            client.DefaultRequestHeaders.TryAddWithoutValidation(header.Key, header.Value);
                    if (rpcAddress.Timeout > TimeSpan.Zero)
                        client.Timeout = rpcAddress.Timeout;
                    if (rpcAddress.CloseConnection)
                        client.DefaultRequestHeaders.ConnectionClose = true;
                    _httpClientConfigurator?.Configure(client, rpcAddress);
                }).ConfigureAwait(false);
            _apiLogger.OnExecuted(response);

            // EnsureSuccess is called only to capture its exception as the cause. No parsing
            // happens and OnProcessed is skipped.
            if (!response.IsSuccessful)
            {
                Exception cause = null;
                try { response.EnsureSuccess(); }
                catch (Exception e) { cause = e; }
                return new ApiResponse<T>(rpcAddress, response,
                    new Exceptions.NoResponseException("Http request failed: " + uri, cause, response.StatusCode, response.IsLocalException));
            }

            var responseString = response.GetResult();
            UniformResponse<T> apiResponse;
            try
            {
                // An empty body means null data only when the address expects it; otherwise it is
                // still parsed.
                apiResponse = string.IsNullOrEmpty(responseString) && rpcAddress.ExpectNullData
                    ? new UniformResponse<T>(default(T))
                    : ProcessResponse<T>(rpcAddress, responseString);
            }
            catch (InvalidResponseException ex)
            {
                // The raw body follows a blank line in the message, showing exactly what arrived.
                _apiLogger.OnInvalidResponse(rpcAddress, request, response, ex);
                return new ApiResponse<T>(rpcAddress, response,
                    new BadResponseException(ex.Message + Environment.NewLine + Environment.NewLine + responseString));
            }

            _apiLogger.OnProcessed(rpcAddress, request, response, apiResponse);

            // && binds tighter than ||, so a null allowedErrorCodes means no extra codes. Example:
            // allowed {-705} with ErrorCode -705 returns without an exception.
            if (apiResponse.IsSuccessful || ignoreErrorCodes ||
                allowedErrorCodes != null && Array.IndexOf(allowedErrorCodes, apiResponse.ErrorCode) != -1)
            {
                return new ApiResponse<T>(rpcAddress, response, apiResponse);
            }

            return new ApiResponse<T>(rpcAddress, response, apiResponse, new ApiResponseException(apiResponse.ErrorCode, uri) { Result = responseString });
        }

        /// <summary>
        /// This address has no communicator and method "/", so UriResolver maps it to its default
        /// URL with a trailing slash.
        /// </summary>
        private static readonly RpcAddress JsonCallAddress = new RpcAddress(null, "/");

        public string RemoteServiceUri => _uriResolver.Resolve(JsonCallAddress);

        public async Task<BRITEVEX.Shared.API.Infra.JsonApiResponse> SendRequest(BRITEVEX.Shared.API.Infra.JsonApiRequest request,
            TimeSpan? timeout = null, bool withSilentReconnect = true)
        {
            // With silent reconnect, the request is sent at most twice, back to back. The timeout
            // applies per attempt, so 5 seconds can total about 10.
            var attempts = withSilentReconnect ? 2 : 1;
            HttpResponse<string> response = null;
            for (var attempt = 0; attempt < attempts; attempt++)
            {
                // A new token source per attempt, disposed right after, so the first attempt's
                // expiry cannot cancel the second.
                using (var cancellation = timeout.HasValue ? new System.Threading.CancellationTokenSource(timeout.Value) : new System.Threading.CancellationTokenSource())
                {
                    response = await _httpService.GetStringResponse(request.ToHttpRequest(), cancellation.Token,
                        client => _httpClientConfigurator?.Configure(client, JsonCallAddress)).ConfigureAwait(false);
                }
                if (response.IsSuccessful)
                    return new BRITEVEX.Shared.API.Infra.JsonApiResponse(response);
            }

            Exception cause = null;
            try { response.EnsureSuccess(); }
            catch (Exception e) { cause = e; }
            throw new Exceptions.NoResponseException("Http request failed: " + request.Uri, cause, response.StatusCode, response.IsLocalException);
        }

        /// <summary>
        /// A UniformRequest is first built into its final object. Then a query function, a JSON
        /// body or the default HttpRequest applies, in that precedence. A query function is used
        /// only with a non-null request.
        /// </summary>
        private HttpRequest CreateHttpRequest(RpcAddress rpcAddress, string uri, object request, Func<object, string> createQuery, string mediaType)
        {
            if (request is SYDENOR.Common.Dal.Model.UniformRequest.UniformRequest uniformRequest)
                request = uniformRequest.Build();

            if (createQuery != null && request != null)
            {
                var text = createQuery(request);
                // Example: "a?b=1" plus "c=2" gives "a?b=1&c=2", and empty text leaves the URI
                // unchanged. Other methods send the text as a UTF-8 body.
                if (rpcAddress.HttpMethod == HttpMethod.Get || rpcAddress.RequestPlacement == RequestPlacement.QueryString)
                    return new HttpRequest(rpcAddress.HttpMethod, string.IsNullOrEmpty(text) ? uri : uri + (uri.Contains("?") ? "&" : "?") + text);
                return new JsonHttpRequest(rpcAddress.HttpMethod, uri, Encoding.UTF8.GetBytes(text ?? string.Empty), mediaType);
            }

            // JSON serialization applies only to non-GET calls, and a null request becomes an
            // empty body.
            if (mediaType == JsonMediaType && rpcAddress.HttpMethod != HttpMethod.Get)
                return new JsonHttpRequest(rpcAddress.HttpMethod, uri, request == null ? null : Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(request)), mediaType);

            return new HttpRequest(rpcAddress.HttpMethod, uri, request, rpcAddress.RequestPlacement);
        }

        /// <summary>
        /// Tries a normal parse and, if that throws for any reason, an error-response parse. The
        /// first exception is dropped.
        /// </summary>
        private UniformResponse<T> ProcessResponse<T>(RpcAddress rpcAddress, string responseString)
        {
            var communicator = rpcAddress.ServerCommunicator;
            try
            {
                return communicator.ProcessResponse<T>(t => _dtoFormatter.Deserialize(t, responseString));
            }
            catch (Exception)
            {
                try
                {
                    return communicator.ProcessErrorResponse<T>(t => _dtoFormatter.Deserialize(t, responseString));
                }
                catch (InvalidResponseException)
                {
                    // An InvalidResponseException passes through as is. Anything else is wrapped,
                    // so MakeRequest's catch turns it into a BadResponseException.
                    throw;
                }
                catch (Exception ex)
                {
                    throw new InvalidResponseException(ex.Message, ex);
                }
            }
        }
    }
}
