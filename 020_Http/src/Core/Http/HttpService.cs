/*
 * Sends requests through freshly created HttpClient instances and wraps the outcome of sending in
 * an HttpResponse. Each public method builds or takes an HttpRequest, links the caller's token
 * with the service's dispose token, and picks a send method by HTTP method. It then hands that
 * send method, together with a body reader, to Execute. Execute waits for a throttler lock, sends,
 * retries once when the request asks for it, checks the status code and reads the body, turning
 * cancellation and errors into canceled or failed responses. Dispose makes later calls return
 * canceled responses and cancels waits and sends in progress.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using XLog;

namespace Core.Http
{
    public class HttpService : IHttpService, IDisposable
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("HttpService");
        /// <summary>
        /// This field is static, so request ids count across all service instances; Execute
        /// increments it atomically.
        /// </summary>
        private static int _requestCounter;

        private readonly Func<HttpClient> _createClient;
        private readonly HttpThrottler _throttler;
        private readonly CancellationTokenSource _cts;
        private readonly CancellationToken _disposeToken;
        private readonly IHttpResponseHeadersProvider _responseHeadersProvider;

        public HttpService(Func<HttpClient> createClient, HttpThrottler throttler, IHttpResponseHeadersProvider responseHeadersProvider)
            : this(createClient, throttler)
        {
            _responseHeadersProvider = responseHeadersProvider;
        }

        public HttpService(Func<HttpClient> createClient, HttpThrottler throttler)
        {
            _createClient = createClient;
            _throttler = throttler;
            _cts = new CancellationTokenSource();
            _disposeToken = _cts.Token;
        }

        public void Dispose()
        {
            // Cancelling the source trips _disposeToken. Later Execute calls return canceled
            // responses at once, lock waits end, and in-flight sends see their linked tokens
            // cancel and come back as failed responses.
            _cts.Cancel();
        }

        /// <summary>
        /// Sends the specified HttpRequest and returns response as String.
        /// </summary>
        public Task<HttpResponse<string>> GetStringResponse(HttpMethod method, string uri, object request = null, RequestPlacement requestPlacement = RequestPlacement.WebForms, CancellationToken token = default(CancellationToken), Action<HttpClient> configureClient = null)
        {
            return GetStringResponse(new HttpRequest(method, uri, request, requestPlacement), token, configureClient);
        }

        /// <summary>
        /// Sends the specified HttpRequest and returns response as String.
        /// </summary>
        public Task<HttpResponse<string>> GetStringResponse(HttpRequest request, CancellationToken token = default(CancellationToken), Action<HttpClient> configureClient = null)
        {
            // The linked token cancels when either the service is disposed or the caller cancels.
            // It is used only by the send, not by the lock wait in Execute.
            var cts = CancellationTokenSource.CreateLinkedTokenSource(_disposeToken, token);
            // This method is not async, so an unsupported method throws NotSupportedException to
            // the caller directly rather than inside the returned task.
            switch (request.Method)
            {
                case HttpMethod.Get:
                    // Each lambda captures cts, so a retry in Execute sends again with the same
                    // token and the same configureClient.
                    return Execute(request, r => GetAsync(r, cts.Token, configureClient), r => r.Content.ReadAsStringAsync());
                case HttpMethod.Post:
                    return Execute(request, r => PostAsync(r, cts.Token, configureClient), r => r.Content.ReadAsStringAsync());
                case HttpMethod.Patch:
                    return Execute(request, r => PatchAsync(r, cts.Token, configureClient), r => r.Content.ReadAsStringAsync());
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Sends the specified HttpRequest and returns response as Byte[].
        /// </summary>
        public Task<HttpResponse<byte[]>> GetByteArrayResponse(HttpMethod method, string uri, object request = null, RequestPlacement requestPlacement = RequestPlacement.WebForms, CancellationToken token = default(CancellationToken), Action<HttpClient> configureClient = null)
        {
            return GetByteArrayResponse(new HttpRequest(method, uri, request, requestPlacement), token, configureClient);
        }

        /// <summary>
        /// Sends the specified HttpRequest and returns response as Byte[].
        /// </summary>
        public Task<HttpResponse<byte[]>> GetByteArrayResponse(HttpRequest request, CancellationToken token = default(CancellationToken), Action<HttpClient> configureClient = null)
        {
            // Same dispatch as GetStringResponse; only the reader differs, returning the body as
            // bytes.
            var cts = CancellationTokenSource.CreateLinkedTokenSource(_disposeToken, token);
            switch (request.Method)
            {
                case HttpMethod.Get:
                    return Execute(request, r => GetAsync(r, cts.Token, configureClient), r => r.Content.ReadAsByteArrayAsync());
                case HttpMethod.Post:
                    return Execute(request, r => PostAsync(r, cts.Token, configureClient), r => r.Content.ReadAsByteArrayAsync());
                case HttpMethod.Patch:
                    return Execute(request, r => PatchAsync(r, cts.Token, configureClient), r => r.Content.ReadAsByteArrayAsync());
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Sends the specified HttpRequest and returns response as Stream.
        /// </summary>
        public Task<HttpResponse<Stream>> GetStreamResponse(HttpMethod method, string uri, object request = null, RequestPlacement requestPlacement = RequestPlacement.WebForms, CancellationToken token = default(CancellationToken), Action<HttpClient> configureClient = null)
        {
            return GetStreamResponse(new HttpRequest(method, uri, request, requestPlacement), token, configureClient);
        }

        /// <summary>
        /// Sends the specified HttpRequest and returns response as Stream.
        /// </summary>
        public Task<HttpResponse<Stream>> GetStreamResponse(HttpRequest request, CancellationToken token = default(CancellationToken), Action<HttpClient> configureClient = null)
        {
            // Same dispatch again, with a reader that hands back the body stream.
            var cts = CancellationTokenSource.CreateLinkedTokenSource(_disposeToken, token);
            switch (request.Method)
            {
                case HttpMethod.Get:
                    return Execute(request, r => GetAsync(r, cts.Token, configureClient), r => r.Content.ReadAsStreamAsync());
                case HttpMethod.Post:
                    return Execute(request, r => PostAsync(r, cts.Token, configureClient), r => r.Content.ReadAsStreamAsync());
                case HttpMethod.Patch:
                    return Execute(request, r => PatchAsync(r, cts.Token, configureClient), r => r.Content.ReadAsStreamAsync());
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Runs one request from lock to result, where T is whatever read produces. Send and read
        /// failures are logged and returned rather than thrown, so callers check the response flags
        /// or call GetResult.
        /// </summary>
        private async Task<HttpResponse<T>> Execute<T>(HttpRequest request, Func<HttpRequest, Task<HttpResponseMessage>> execute, Func<HttpResponseMessage, Task<T>> read)
        {
            // A disposed service returns a canceled response without waiting for the throttler.
            if (_disposeToken.IsCancellationRequested)
            {
                return new HttpResponse<T>(request);
            }

            IDisposable requestLock;
            try
            {
                // Only the dispose token is passed, so a caller's own cancellation does not end
                // this wait; a canceled wait yields a canceled response.
                requestLock = await _throttler.AcquireRequestLock(_disposeToken);
            }
            catch (OperationCanceledException)
            {
                return new HttpResponse<T>(request);
            }

            // The lock is held through sending, retrying and reading, and is released when the
            // using block ends on any return.
            using (requestLock)
            {
                var requestId = Interlocked.Increment(ref _requestCounter);
                Log.Debug(string.Format("HTTP Request #{0} sending...", requestId));
                // ElapsedMilliseconds is read at each return, so success times include reading the
                // body.
                var stopwatch = Stopwatch.StartNew();

                HttpResponseMessage response;
                try
                {
                    response = await execute(request).ConfigureAwait(false);
                }
                catch (Exception e) when (request.Retry && !(e is OperationCanceledException) && !_disposeToken.IsCancellationRequested)
                {
                    Log.Error(string.Format("HTTP request <?#{0} ?>@{1} failed, retrying", requestId, request.Uri), e);
                    try
                    {
                        // execute builds a new client for the second try, so configureClient runs
                        // again.
                        response = await execute(request).ConfigureAwait(false);
                    }
                    catch (Exception e2)
                    {
                        Log.Error(string.Format("HTTP request <?#{0} ?>@{1} timed out", requestId, request.Uri), e2);
                        // No status code is known here, so the failed response counts as a local
                        // exception.
                        return new HttpResponse<T>(request, e2, stopwatch.ElapsedMilliseconds);
                    }
                }
                catch (Exception e)
                {
                    Log.Error(string.Format("HTTP request <?#{0} ?>@{1} timed out", requestId, request.Uri), e);
                    return new HttpResponse<T>(request, e, stopwatch.ElapsedMilliseconds);
                }

                try
                {
                    // Non-2xx codes throw here and land in the catch below with the status code
                    // attached; a 500, for example, gives a failed, non-local response.
                    response.EnsureSuccessStatusCode();
                    Log.Debug(string.Format("HTTP Request #{0} response read in {1}ms", requestId, stopwatch.ElapsedMilliseconds));
                    // read runs inside this try, so a failure while reading the body is also
                    // reported with the response status code.
                    var result = await read(response).ConfigureAwait(false);
                    return new HttpResponse<T>(request, result, stopwatch.ElapsedMilliseconds, response.StatusCode);
                }
                catch (Exception e)
                {
                    Log.Error(string.Format("HTTP request <?#{0} ?>@{1} timed out", requestId, request.Uri), e);
                    return new HttpResponse<T>(request, e, stopwatch.ElapsedMilliseconds, response.StatusCode);
                }
            }
        }

        private async Task<HttpResponseMessage> GetAsync(HttpRequest request, CancellationToken token = default(CancellationToken), Action<HttpClient> configureClient = null)
        {
            // The injected factory makes a new client for every send, and it is disposed
            // afterwards; configureClient adjusts only that client.
            using (var client = _createClient())
            {
                if (configureClient != null) configureClient(client);
                return await client.GetAsync(request.Uri, token).ConfigureAwait(false);
            }
        }

        private async Task<HttpResponseMessage> PostAsync(HttpRequest request, CancellationToken token = default(CancellationToken), Action<HttpClient> configureClient = null)
        {
            using (var client = _createClient())
            {
                if (configureClient != null) configureClient(client);
                // GetContent builds the body from Query, and the body is disposed once the send
                // completes.
                using (var content = request.GetContent())
                {
                    return await client.PostAsync(request.Uri, content, token).ConfigureAwait(false);
                }
            }
        }

        private async Task<HttpResponseMessage> PatchAsync(HttpRequest request, CancellationToken token = default(CancellationToken), Action<HttpClient> configureClient = null)
        {
            using (var client = _createClient())
            {
                if (configureClient != null) configureClient(client);
                using (var content = request.GetContent())
                {
                    return await client.PatchAsync(request.Uri, content, token).ConfigureAwait(false);
                }
            }
        }
    }
}
