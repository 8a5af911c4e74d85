/*
 * Request and response DTOs for gifts, messages and the DON and mini-game commands, plus the
 * ApiRequestManager that sends them. Each request class fixes its command name in a readonly cmd
 * field. A call goes from MakeRequest, MakeSafeRequest or MakeRawRequest into
 * MakeSafeRequestInternal, which logs the start, sends the request and checks the transport. It
 * then has the address's server communicator parse the body and decides whether to attach an
 * exception. ApiResponseException.TryWrap and ExPair let callers swap a server error code for a
 * more specific exception.
 */
using System;
using Newtonsoft.Json;
using SYDENOR.Common;
using SYDENOR.Common.Network;
using Core.Http;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.API.Model.Common;
using BRITEVEX.Shared.API.Model.Gifts;
using BRITEVEX.Shared.API.Model.GameNRE;
using BRITEVEX.Shared.API.Model.Promotions;
using BRITEVEX.Shared.API.Model.Purchase;
using BRITEVEX.Shared.API.Model.Session;
using BRITEVEX.Shared.API.Model.Game;
using BRITEVEX.Shared.Reels.Animations.Win;
using BRITEVEX.Shared.API.Model.Bingo.Public;
using BRITEVEX.Shared.API.Model.Bingo.Private;
using Newtonsoft.Json.Converters;
using BRITEVEX.Shared.API.Model.Wheels;
using BRITEVEX.Shared.Reels;
using BRITEVEX.Shared.Reels.New;
using System.Dynamic;
using System.Linq;
using SYDENOR.Common.Utils;
using BRITEVEX.Shared.Misc;
using BRITEVEX.Shared.Constants;
using BRITEVEX.Shared.API.Model.Books;
using InAppPurchases.UWP.Model;
using DynamicConfig.Requests;
using BRITEVEX.Shared.API.Model.MysteryGifts;
using BRITEVEX.Shared.API.Model.Poker;
using DynamicConfig.Dtos.AppConfig;
using System.Threading.Tasks;

namespace BRITEVEX.Shared.API.Model.Gifts
{
    public class CollectAllGiftsRequest : AuthenticatedRequestBase
    {
        public readonly string cmd = "collectAllCoupons.do";

        public string sessionId;
        public string userSnId;
        public string userId;
    }

    /// <summary>
    /// Pairs a typed payload with its CollectData; both fields are readonly once constructed.
    /// </summary>
    public class CouponData<T>
    {
        public readonly T Data;
        public readonly CollectData CollectData;

        public CouponData(T data, CollectData collectData)
        {
            Data = data;
            CollectData = collectData;
        }
    }

    public class GainAllCoinsRequest : AuthenticatedRequestBase
    {
        public readonly string cmd = "collect_all_coupons";
    }

    public class GainAllCoinsResponse
    {
        public double total_collected_rewards;
        public int collected_gifts_amount;
        public CollectedCoupon[] collected_coupons;
    }

    public class CollectedCoupon
    {
        public string token;
        public int status;
    }

    public class GetUserMessagesRequest : AuthenticatedRequestBase
    {
        public readonly string cmd = "GET_USER_MESSAGES";
    }

    public class UpdateLastSeenMessageRequest : AuthenticatedRequestBase
    {
        public long last_message_id;
        public readonly string cmd = "UPDATE_LAST_MESSAGE_ID";
    }
}

namespace BRITEVEX.Shared.API.Infra
{
    public class ApiRequestManager
    {
		static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("ApiRequestManager");

        /// <summary>
        /// MakeRequest passes these as allowed codes, so a response with error code -705 comes back
        /// without an ApiResponseException attached.
        /// </summary>
        public static readonly long[] IgnorableErrorCodes = { -705L };

        readonly IDtoFormatter _dtoFormatter;
        readonly Core.Http.HttpService _httpService;
        readonly UriResolver _uriResolver;
        readonly Analytics.RenvatraAnalytics _renvatraAnalytics;


        public ApiRequestManager(IDtoFormatter dtoFormatter, Core.Http.HttpService httpService, UriResolver uriResolver, Analytics.RenvatraAnalytics renvatraAnalytics)
        {
            _dtoFormatter = dtoFormatter;
            _httpService = httpService;
            _uriResolver = uriResolver;
            _renvatraAnalytics = renvatraAnalytics;
        }

        /// <summary>
        /// Uses IgnorableErrorCodes as the allowed set, then unwraps the UniformResponse to its
        /// Data.
        /// </summary>
        public async Task<T> MakeRequest<T>(RpcAddress rpcAddress, object request) where T : class
        {
            var response = await MakeSafeRequestInternal<T>(rpcAddress, request, IgnorableErrorCodes).ConfigureAwait(false);
            return response.GetResult().Data;
        }

        /// <summary>
        /// The caller picks the tolerated codes. With none given, params yields an empty array, so
        /// every non-successful code gets an ApiResponseException. For example,
        /// MakeSafeRequest(addr, req, 101) with a server code of 101 returns no exception.
        /// </summary>
        public async Task<UniformResponse<T>> MakeSafeRequest<T>(RpcAddress rpcAddress, object request, params long[] allowedErrorCodes) where T : class
        {
            var response = await MakeSafeRequestInternal<T>(rpcAddress, request, allowedErrorCodes).ConfigureAwait(false);
            return response.GetResult();
        }

        /// <summary>
        /// ignoreErrorCodes makes every parsed response, successful or not, return without an
        /// ApiResponseException. Transport and parse failures still carry NoResponseException or
        /// BadResponseException.
        /// </summary>
        public Task<ApiResponse<T>> MakeRawRequest<T>(RpcAddress rpcAddress, object request) where T : class
        {
            return MakeSafeRequestInternal<T>(rpcAddress, request, new long[] { }, ignoreErrorCodes: true);
        }

        /// <summary>
        /// Failures come back inside the ApiResponse rather than thrown, in three kinds:
        /// NoResponseException for transport, BadResponseException for unparseable bodies, and
        /// ApiResponseException for disallowed server codes.
        /// </summary>
        async Task<ApiResponse<T>> MakeSafeRequestInternal<T>(RpcAddress rpcAddress, object request
            , long[] allowedErrorCodes
            , bool ignoreErrorCodes = false
            ) where T : class
        {
            HttpResponse<string> response;
            OnStart(rpcAddress, request);
            response = await ExecuteRequest(rpcAddress, request).ConfigureAwait(false);
            // Whatever EnsureSuccess throws is reported with the same timeout message; only
            // IsLocalException is carried over from the response.
            try
            {
                response.EnsureSuccess();
            }
            catch (Exception)
            {
                var exception = new NoResponseException("Http request timeout", response.IsLocalException);
                return new ApiResponse<T>(rpcAddress, response, exception);
            }

            // Timing is recorded only for responses that passed the transport check, under a
            // metric name built from the communicator's Name.
            _renvatraAnalytics.LogTiming(TimeSpan.FromMilliseconds(response.ResponseTime), "time-to-respond-via-" + rpcAddress.ServerCommunicator.Name);

            var responseString = response.GetResult();
            
            try
            {
                var apiResponse = ProcessResponse<T>(rpcAddress, responseString);
                // Runs before the allowed-code check, so a failed response that is later tolerated
                // is still logged and reported as a server error.
                OnComplete(rpcAddress, request, response, apiResponse);

                // For example, with allowed codes {-705}, ErrorCode -705 gives index 0 and no
                // exception, while ErrorCode -1 gives -1 and falls through to the exception
                // branch.
                if (apiResponse.IsSuccessful ||
                    ignoreErrorCodes ||
                    Array.IndexOf(allowedErrorCodes, apiResponse.ErrorCode) != -1)
                {
                    return new ApiResponse<T>(rpcAddress, response, apiResponse);
                }
                
                return new ApiResponse<T>(rpcAddress, response, apiResponse, new ApiResponseException(apiResponse.ErrorCode));
            }
            catch (InvalidResponseException ex)
            {
                OnInvalidResponse(rpcAddress, request, response, ex);
                // The exception message is the parse error, a blank line, and then the raw body.
                return new ApiResponse<T>(rpcAddress, response, new BadResponseException(ex.Message + Environment.NewLine + Environment.NewLine + responseString));
            }
        }

        /// <summary>
        /// Does not throw on HTTP failure. It returns the response either way and leaves the
        /// decision to EnsureSuccess in the caller. The response is handed to HttpResponseHolder
        /// before it is inspected.
        /// </summary>
        async Task<HttpResponse<string>> ExecuteRequest(RpcAddress rpcAddress, object request)
        {
            var uri = _uriResolver.Resolve(rpcAddress);

            var httpRequest = new HttpRequest(rpcAddress.HttpMethod, uri, request, rpcAddress.RequestPlacement);

            var response = await _httpService.GetStringResponse(httpRequest).ConfigureAwait(false);
            SYDENOR.Common.Http.HttpResponseHolder.HoldResponse(response);

            if (!response.IsSuccessful)
            {
                // The event is built in a lambda that LogEvent receives, so that work is deferred
                // to the analytics service.
                _renvatraAnalytics.LogEvent(() =>
                {
                    var requestUri = httpRequest.Uri;
                    var requestQuery = httpRequest.Query;
                    var responseTransferObject = string.Empty;
                    // A null StatusCode becomes an empty string; otherwise the code is sent as its
                    // number, e.g. "503".
                    var statusCode = response.StatusCode == null ? string.Empty : ((int)response.StatusCode).ToString();
                    var exceptionName = "HTTP request timed out.";
                    var host = new Uri(httpRequest.Uri).DnsSafeHost;
                    return new Analytics.EventStreaming.Events.HttpErrorEvent(requestUri, requestQuery, responseTransferObject, statusCode, exceptionName, host);
                });
            }

            return response;
        }

        /// <summary>
        /// Tries the communicator's normal processing first. On any exception it logs a warning and
        /// retries with ProcessErrorResponse. Failures of that second attempt all leave as
        /// InvalidResponseException, which MakeSafeRequestInternal catches.
        /// </summary>
        UniformResponse<T> ProcessResponse<T>(RpcAddress rpcAddress, string responseString)
        {
            try
            {
                return rpcAddress.ServerCommunicator.ProcessResponse<T>(t => Deserialize(t, responseString));
            }
            catch (Exception ex)
            {
                Log.Warn(LogCategory.Network, "ServerCommunicator unable to process response", ex);

                try
                {
                    return rpcAddress.ServerCommunicator.ProcessErrorResponse<T>(t => Deserialize(t, responseString));
                }
                catch (JsonException ex2)
                {
                    throw new InvalidResponseException(ex2.Message, ex2);
                }
                catch (InvalidResponseException)
                {
                    // Rethrown as is, so the communicator's own message is not wrapped a second
                    // time.
                    throw;
                }
                catch (Exception ex3)
                {
                    Log.Error(LogCategory.Network, "Unexpected error occured.", ex3);
                    throw new InvalidResponseException("Unexpected error occured.", ex3);
                }
            }
        }

        /// <summary>
        /// At trace level the full request dump is logged; otherwise only the RPC method and
        /// request type name.
        /// </summary>
        void OnStart(RpcAddress rpcAddress, object request)
        {
            if (Log.IsEnabled(XLog.LogLevel.Trace))
            {
                Log.Trace(LogCategory.Network, $"API request to [{rpcAddress.RpcMethod} - {TryGetCmd(request)}]{Environment.NewLine}{request.Dump()}");
            }
            else
            {
                Log.Info(LogCategory.Network, $"API request to [{rpcAddress.RpcMethod} - {TryGetCmd(request)}]");
            }
        }

        /// <summary>
        /// Only unsuccessful responses resolve the URI again and emit an ApiServerErrorsEvent
        /// carrying the dumped request, raw body and error code.
        /// </summary>
        void OnComplete<T>(RpcAddress rpcAddress, object request, HttpResponse<string> response, UniformResponse<T> apiResponse)
        {
            if (!apiResponse.IsSuccessful)
            {
                var uri = _uriResolver.Resolve(rpcAddress);

                _renvatraAnalytics.LogEvent(() =>
                {
                    var url = uri;
                    var rqTransferObject = request.Dump();
                    var rsTransferObject = response.GetResult();
                    var port = "200";
                    var api_exception = "";
                    var host = new Uri(uri).Host;
                    var error_code = apiResponse.ErrorCode;
                    return new Analytics.EventStreaming.Events.ApiServerErrorsEvent(url, rqTransferObject, rsTransferObject, port, api_exception, host, error_code);
                });

                Log.Error(LogCategory.Network, $"API response from [{rpcAddress.RpcMethod} - {TryGetCmd(request)}]. FAIL <?in {response.ResponseTime}ms?>{Environment.NewLine}{apiResponse.Dump()}");
            }
            else if (Log.IsEnabled(XLog.LogLevel.Trace))
            {
                Log.Trace(LogCategory.Network, $"API response from [{rpcAddress.RpcMethod} - {TryGetCmd(request)}]. OK in {response.ResponseTime}ms {Environment.NewLine}{apiResponse.Dump()}");
            }
            else
            {
                Log.Info(LogCategory.Network, $"API response from [{rpcAddress.RpcMethod} - {TryGetCmd(request)}]. OK in {response.ResponseTime}ms");
            }
        }

        /// <summary>
        /// Emits the same event type as OnComplete, but with the parse exception's message and an
        /// empty error code.
        /// </summary>
        void OnInvalidResponse(RpcAddress rpcAddress, object request, HttpResponse<string> response, InvalidResponseException ex)
        {
            var uri = _uriResolver.Resolve(rpcAddress);

            var responseString = response.GetResult();

            _renvatraAnalytics.LogEvent(() =>
            {
                var url = uri;
                var rqTransferObject = request.Dump();
                var rsTransferObject = responseString;
                var port = "200";
                var api_exception = ex.Message;
                var host = new Uri(uri).Host;
                var error_code = "";
                return new Analytics.EventStreaming.Events.ApiServerErrorsEvent(url, rqTransferObject, rsTransferObject, port, api_exception, host, error_code);
            });

            Log.Error(LogCategory.Network, $"Broken API response from [{rpcAddress.RpcMethod} - {TryGetCmd(request)}]. FAIL <?in {response.ResponseTime}ms ?>{Environment.NewLine}{ex.Message}{Environment.NewLine}{responseString}");
        }

        /// <summary>
        /// Passed to the server communicator as the deserialization callback in ProcessResponse.
        /// </summary>
        public object Deserialize(Type t, string responseString)
        {
            return _dtoFormatter.Deserialize(t, responseString);
        }

        /// <summary>
        /// Returns the request's runtime type name, e.g. "DonCollectRequest", which is what the
        /// logs show; the cmd field is not read.
        /// </summary>
        static string TryGetCmd(object request)
        {
            return request.GetType().Name;
        }
    }

    public class ApiResponseException : SYDENOR.Common.AppException
    {
        public long ErrorCode { get; private set; }

        /// <summary>
        /// This constructor leaves ErrorCode at 0.
        /// </summary>
        public ApiResponseException(string message) : base(message) { }

        public ApiResponseException(long errorCode) : base("Server returned following error code: " + errorCode)
        {
            ErrorCode = errorCode;
        }

        /// <summary>
        /// Throws the exception built by the first pair whose Code equals ErrorCode, and returns
        /// normally when none match. For example, with ErrorCode 5 and pairs (3, f) and (5, g), it
        /// throws g(this). The int Code is widened to long for the comparison.
        /// </summary>
        public void TryWrap(params ExPair[] exPairs)
        {
            foreach (var exPair in exPairs)
            {
                if (exPair.Code == ErrorCode)
                {
                    throw exPair.ExceptionFunc(this);
                }
            }
        }
    }

    public class ExPair
    {
        public int Code { get; private set; }

        public Func<ApiResponseException, ApiResponseException> ExceptionFunc { get; private set; }

        public ExPair(int code, Func<ApiResponseException, ApiResponseException> exceptionFunc)
        {
            Code = code;
            ExceptionFunc = exceptionFunc;
        }
    }

    /// <summary>
    /// Built with the parse error plus the raw response text as its message.
    /// </summary>
    public class BadResponseException : AppException
    {
        public BadResponseException(string responseString) : base(responseString) { }
    }
}

namespace BRITEVEX.Shared.API.Model.Game
{
    public class DonCollectRequest : AuthenticatedRequestBase
    {
        public readonly string cmd = "DON_COLLECT";

        public int game_id;
    }

    public class DonCollectResponse
    {
        public double balance;
    }

    /// <summary>
    /// DonNextRequest and DonStartRequest are internal, unlike the other DON requests, so they can
    /// only be built inside this assembly.
    /// </summary>
    internal class DonNextRequest : AuthenticatedRequestBase
    {
        public readonly string cmd = "DON_NEXT";

        public int game_id;
        public int don_game_type;
        public int user_select;
    }

    public class DonNextResponse
    {
        public int[] cards_array;
        public double don_balance;
    }

    /// <summary>
    /// Carries the same cards_array and don_balance fields as DonNextResponse, plus the multiplier
    /// list and game type.
    /// </summary>
    public class DonObject
    {
        public int[] cards_array;
        public double don_balance;
        public int[] don_game_multiplayers;
        public int don_game_type;
    }

    public class DonStartResponse
    {
        public DonObject don_object;
    }


    internal class DonStartRequest : AuthenticatedRequestBase
    {
        public readonly string cmd = "DON_START";

        public int game_id;
    }


    public class DropReplayBonusGameRequest : AuthenticatedRequestBase
    {
        public readonly string cmd = "DISMISS_REPLAY_BONUS";
        public int game_id;
    }

    public class SpinMiniGameWinRequest : AuthenticatedRequestBase
    {
        public readonly string cmd = "GET_SPIN_MINI_GAME_WIN";
        public int game_id;
        public int choose;
    }


    public class OreSpinMiniGameWinResponse : API.Infra.IPlainResponse
    {
        public double bet;
        public int lines_count;
        public int free_spins_count;
        public int multiplier;
        public double piggyBankBalance;

        /// <summary>
        /// Read through the same DictionaryConverter as CommonResponse's zIcons.
        /// </summary>
        [JsonConverter(typeof(API.Model.GameNRE.Converters.DictionaryConverter))]
        public object[] possible_wins;

        public int winType;

        public int[] winTypes;

        public ServiceMessage service;

        /// <summary>
        /// Exposes the service field under the name IPlainResponse callers use.
        /// </summary>
        public ServiceMessage ServiceMessage
        {
            get { return service; }
        }
    };

}
