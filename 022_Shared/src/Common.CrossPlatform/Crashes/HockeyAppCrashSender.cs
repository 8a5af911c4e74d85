/*
 * Sends stored and direct crash reports to a crash collection web endpoint as form-encoded POSTs.
 * The batch Send walks the ids held by a CrashCollector supplied through Configure. It deletes
 * each report once it is sent, or once its id lacks the current version prefix. The other Send
 * posts a single stack trace at once without storing it. Both overloads share one semaphore so
 * that only one send runs at a time, and both raise sending, sent and failure events around
 * DoSendException, which picks the endpoint and issues the request.
 */
using Core;
using Core.Crashes;
using Core.Http;
using System;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using Core.Utils;
using XLog;

namespace SYDENOR.Common.Crashes
{
    public class HockeyAppCrashSender : ICrashSender
    {
        protected const string SdkNameConst = "HockeySDKWinPCL";

        protected const string SdkVersionConst = "2.2.2";

        protected const string EndpointUrl = "https://sdk.hockeyapp.net/api/2/apps/{0}/crashes/";

        private const string UserAgentString = "Hockey/WinPCL";

        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(HockeyAppCrashSender));

        private readonly IHttpService _httpService;

        private readonly string _userAgentString;

        private readonly string _appIdentifier;

        private readonly string _appIdentifierExtra;

        private readonly string _sdkName;

        private readonly string _sdkVersion;

        /// <summary>
        /// Both Send overloads hold this, so a batch send and a direct send never run together.
        /// </summary>
        private readonly SemaphoreSlim _senderLockSemaphore = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Called for each report to fill its user id.
        /// </summary>
        private readonly Func<string> _loginUserId;

        private readonly string _contact;

        private readonly string _platformInfo;

        protected CrashCollector CrashCollector;

        private readonly string _versionPrefix;

        /// <summary>
        /// Set as the HttpClient timeout for every crash upload.
        /// </summary>
        private static readonly TimeSpan DefaultTimeout = TimeSpan.FromSeconds(120);

        public HockeyAppCrashSender(string appIdentifier, string sdkName, string sdkVersion,
            string userAgentString, string versionPrefix, Func<string> loginUserId, string contact, string platformInfo)
            : this(appIdentifier, null, sdkName, sdkVersion, userAgentString, versionPrefix, loginUserId, contact, platformInfo)
        {
        }

        /// <summary>
        /// Throws when appIdentifier is null or empty. An empty sdk name, sdk version or user agent
        /// falls back to the class constant. When appIdentifierExtra is null, every report goes to
        /// the main identifier.
        /// </summary>
        public HockeyAppCrashSender(string appIdentifier, string appIdentifierExtra, string sdkName, string sdkVersion,
            string userAgentString, string versionPrefix, Func<string> loginUserId, string contact, string platformInfo)
        {
            _versionPrefix = versionPrefix;
            _loginUserId = loginUserId;
            _contact = contact;
            _platformInfo = platformInfo;

            if (string.IsNullOrEmpty(appIdentifier))
            {
                throw new ArgumentException("AppIdentifier is not set", "appIdentifier");
            }

            // The sender builds its own HTTP service from an HttpClient factory and an empty
            // response header provider rather than taking one from outside.
            _httpService = new HttpService(() => new HttpClient(), HttpThrottler.NullThrottler,
                new EmptyHttpResponseHeadersProvider());
            _appIdentifier = appIdentifier;
            _appIdentifierExtra = appIdentifierExtra;
            _sdkName = string.IsNullOrEmpty(sdkName) ? SdkNameConst : sdkName;
            _sdkVersion = string.IsNullOrEmpty(sdkVersion) ? SdkVersionConst : sdkVersion;
            _userAgentString = string.IsNullOrEmpty(userAgentString) ? UserAgentString : userAgentString;
        }

        public ICrashSender Configure(CrashCollector crashCollector)
        {
            CrashCollector = crashCollector;
            return this;
        }

        /// <summary>
        /// Each event starts with an empty handler, so raising it needs no null check.
        /// </summary>
        public event Action<string> CrashSending = (a) => { };

        /// <summary>
        ///     Occurs when [crash sent].
        /// </summary>
        public event Action<string> CrashSent = (a) => { };

        /// <summary>
        ///     Occurs when [crash send failed].
        /// </summary>
        public event Action<string, Exception> CrashSendFailed = (a, b) => { };

        /// <summary>
        ///     Occurs when [internal exception occured].
        /// </summary>
        public event Action<Exception> InternalExceptionOccured = (a) => { };

        /// <summary>
        ///     Called when [crash sending].
        /// </summary>
        /// <param name="stackTrace">The stack trace.</param>
        protected void OnCrashSending(string stackTrace)
        {
            CrashSending(stackTrace);
        }

        /// <summary>
        ///     Called when [crash sent].
        /// </summary>
        /// <param name="stackTrace">The stack trace.</param>
        protected void OnCrashSent(string stackTrace)
        {
            CrashSent(stackTrace);
        }

        /// <summary>
        ///     Called when [crash send failed].
        /// </summary>
        /// <param name="stackTrace">The stack trace.</param>
        /// <param name="ex">The ex.</param>
        protected void OnCrashSendFailed(string stackTrace, Exception ex)
        {
            CrashSendFailed(stackTrace, ex);
        }

        protected void OnInternalExceptionOccured(Exception ex)
        {
            InternalExceptionOccured(ex);
        }

        /// <summary>
        /// Requires Configure first. Returns 0 without touching the collector when the network is
        /// down. The network is checked again before each crash, so a lost connection skips the
        /// remaining crashes, and the result counts only the crashes that Process sent.
        /// </summary>
        public async Task<int> Send()
        {
            if (CrashCollector == null)
            {
                throw new InvalidOperationException("CrashCollector is not set");
            }

            var crashesSent = 0;
            // This flag guards Release, so the finally block only releases a slot that WaitAsync
            // actually took.
            var lockTaken = false;

            try
            {
                await _senderLockSemaphore.WaitAsync();
                lockTaken = true;

                if (!NetworkInterface.GetIsNetworkAvailable())
                {
                    return crashesSent;
                }

                var ids = CrashCollector.GetCrashIds();
                foreach (var id in ids)
                {
                    if (NetworkInterface.GetIsNetworkAvailable())
                    {
                        if (await Process(id))
                        {
                            crashesSent ++;
                        }
                    }
                }
            }
            finally
            {
                if (lockTaken)
                {
                    _senderLockSemaphore.Release();
                }
            }

            return crashesSent;
        }

        /// <summary>
        /// Posts one report without storing it, so a failed send is not retried. A null or blank
        /// userId falls back to the login user callback. Returns false when the network is down or
        /// the send throws.
        /// </summary>
        public async Task<bool> Send(string stackTrace, string description, string userId = null)
        {
            await _senderLockSemaphore.WaitAsync();
            if (!NetworkInterface.GetIsNetworkAvailable())
            {
                // This early return comes before the try block, so the slot has to be released
                // here.
                _senderLockSemaphore.Release();
                return false;
            }

            bool result = false;
            // Any platform info text is put in front of the stack trace in the raw field.
            var crashRequest = new HockeyAppRequest
            {
                raw = (_platformInfo ?? string.Empty) + stackTrace,
                description = description,
                userID = string.IsNullOrWhiteSpace(userId) ? _loginUserId() : userId,
                contact = _contact,
                sdk = string.IsNullOrEmpty(_sdkName) ? SdkNameConst : _sdkName,
                sdk_version = string.IsNullOrEmpty(_sdkVersion) ? SdkVersionConst : _sdkVersion,
            };

            try
            {
                OnCrashSending(stackTrace);
                Log.Info("Direct sending of exception started.");
                await this.DoSendException(stackTrace, crashRequest).ConfigureAwait(false);
                Log.Info("Direct sending of exception successful.");
                // OnCrashSent sits inside the try, so a handler that throws turns a delivered
                // report into a false result and raises both failure events.
                OnCrashSent(stackTrace);
                Log.Info("OnCrashSent event is successful.");
                result = true;
            }
            catch (Exception exc)
            {
                Log.Warn("Direct sending of exception or OnCrashSent event failed.");
                OnCrashSendFailed(stackTrace, exc);
                OnInternalExceptionOccured(exc);
            }
            finally
            {
                _senderLockSemaphore.Release();
            }

            return result;
        }

        /// <summary>
        /// Returns false for a missing crash, and also for a crash whose id lacks the version
        /// prefix; that crash is deleted without being sent. A sent crash is deleted, while a
        /// failed one stays in the collector for the next batch.
        /// </summary>
        protected async Task<bool> Process(string crashId)
        {
            var crash = CrashCollector.GetCrash(crashId);
            if (crash == null)
            {
                return false;
            }

            var sent = false;

            if (!IsVersionActual(crashId))
            {
                CrashCollector.DeleteCrash(crashId);
                return false;
            }

            var crashRequest = new HockeyAppRequest
            {
                raw = (_platformInfo ?? string.Empty) + crash.StackTrace,
                description = crash.Description,
                userID = _loginUserId(),
                contact = _contact,
                sdk = string.IsNullOrEmpty(_sdkName) ? SdkNameConst : _sdkName,
                sdk_version = string.IsNullOrEmpty(_sdkVersion) ? SdkVersionConst : _sdkVersion,
            };

            try
            {
                OnCrashSending(crash.StackTrace);
                await this.DoSendException(crash.StackTrace, crashRequest);
                OnCrashSent(crash.StackTrace);
                sent = true;

                CrashCollector.DeleteCrash(crashId);
            }
            catch (Exception exc)
            {
                OnCrashSendFailed(crash.StackTrace, exc);
                OnInternalExceptionOccured(exc);
            }

            return sent;
        }

        /// <summary>
        /// Ordinal prefix check. With the prefix "123-", the id "123-a" is current and "122-a" is
        /// not.
        /// </summary>
        protected bool IsVersionActual(string id)
        {
            return id.StartsWith(_versionPrefix, StringComparison.Ordinal);
        }

        /// <summary>
        /// A report whose stack trace holds the HandledType.OutOfMemoryException marker goes to
        /// appIdentifierExtra when that is set; all other reports go to appIdentifier. Any
        /// exception from the request, including one from EnsureSuccess, propagates to the caller's
        /// catch.
        /// </summary>
        protected async Task DoSendException<T>(string stackTrace, T request)
        {
            bool isOom = stackTrace.Contains($"Handled: {HandledType.OutOfMemoryException}");

            var url = string.IsNullOrEmpty(_appIdentifierExtra)
                ? string.Format(EndpointUrl, _appIdentifier)
                : (isOom ? string.Format(EndpointUrl, _appIdentifierExtra) : string.Format(EndpointUrl, _appIdentifier));

            // The request object is placed in the body as form-url-encoded content.
            var httpRequest = new HttpRequest(Core.Http.HttpMethod.Post, url, request, 
                RequestPlacement.Body, null, "application/x-www-form-urlencoded", true);
            var responce = await _httpService.GetStringResponse(httpRequest, CancellationToken.None,
                client =>
                {
                    if (!string.IsNullOrEmpty(_userAgentString))
                    {
                        client.DefaultRequestHeaders.Add("User-Agent", _userAgentString);
                    }
                    client.Timeout = DefaultTimeout;
                }).ConfigureAwait(false);
            responce.EnsureSuccess();
        }
    }
}
