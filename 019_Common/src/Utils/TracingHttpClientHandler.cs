/*
 * A delegating HTTP handler that times each request and logs it. When sending throws, it logs a
 * warning and captures the exception instead of letting it escape. It then writes a trace of the
 * request, the elapsed time and the response or failure, and afterwards rethrows the captured
 * exception. Any error while building the trace is logged and swallowed, so the caller still gets
 * the original response or exception.
 */
using System;
using System.Diagnostics;
using System.Net.Http;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using BRITEVEX.Shared.Logging;
using XLog;

namespace SYDENOR.Common.Utils
{
    public class TracingHttpClientHandler : DelegatingHandler
    {
        static readonly Logger Log = LogManager.Default.GetLogger(nameof(TracingHttpClientHandler));

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            HttpResponseMessage response = null;
            // The capture lets the trace run before the exception propagates, and Throw later
            // keeps the original stack trace.
            ExceptionDispatchInfo exceptionDispatchInfo = null;

            var sw = Stopwatch.StartNew();

            try
            {
                response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                Log.Warn(LogCategory.Network, $"Unable to send request {request.RequestUri}", ex);
                exceptionDispatchInfo = ExceptionDispatchInfo.Capture(ex);
            }

            // Read before tracing, so the time covers only the send, not the trace work.
            var responseTime = sw.ElapsedMilliseconds;
            await Trace(request, response, exceptionDispatchInfo?.SourceException, responseTime).ConfigureAwait(false);

            // Rethrown only after tracing; on success this is null and the response is returned.
            exceptionDispatchInfo?.Throw();

            return response;
        }

        async Task Trace(HttpRequestMessage request, HttpResponseMessage response, Exception ex, long responseTime)
        {
            Log.Info(LogCategory.Network | LogCategory.Performance, $"Trace request {request.RequestUri}. Response time: {responseTime}");

            // This catch stops a failure while reading bodies or formatting from replacing the
            // real result of the request.
            try
            {
                var builder = new StringBuilder();
                builder.Append("REQUEST:");
                builder.AppendLine();
                builder.AppendFormat("{0} {1} HTTP/{2}", request.Method, request.RequestUri, request.Version);
                if (request.Content != null)
                {

                    builder.AppendLine();
                    builder.AppendFormat("Content-Type: {0}", request.Content.Headers.ContentType);
                    builder.AppendLine();
                    builder.AppendFormat("Content-Length: {0}", request.Content.Headers.ContentLength);
                    // A null ContentLength makes the lifted comparison false, so bodies of unknown
                    // length are not read; only known positive lengths are appended.
                    if (request.Content.Headers.ContentLength > 0)
                    {
                        builder.AppendLine();
                        builder.AppendLine();
                        var content = await request.Content.ReadAsStringAsync();
                        builder.Append(content);
                    }
                }

                builder.AppendLine();
                builder.AppendLine();
                builder.AppendFormat("RESPONSE TIME: {0}ms", responseTime);
                builder.AppendLine();
                builder.AppendLine();
                builder.Append("RESPONSE:");
                builder.AppendLine();

                // A null response here means the send threw, so the exception text is written
                // instead; "FAILED" covers a null response with no exception.
                if (response != null)
                {
                    builder.AppendFormat("HTTP/{0} {1} {2}", response.Version, (int)response.StatusCode, response.StatusCode);
                    builder.AppendLine();
                    builder.AppendFormat("Server: {0}", response.Headers.Server);
                    builder.AppendLine();
                    builder.AppendFormat("Date: {0}", response.Headers.Date);
                    builder.AppendLine();
                    builder.AppendFormat("Content-Length: {0}", response.Content.Headers.ContentLength);
                    // Same length rule as for the request: the response body is read only when its
                    // declared length is greater than zero.
                    if (response.Content.Headers.ContentLength > 0)
                    {
                        builder.AppendLine();
                        builder.AppendLine();
                        var content = await response.Content.ReadAsStringAsync();
                        builder.Append(content);
                    }
                }
                else
                {

                    if (ex != null)
                    {
                        builder.AppendLine(ex.ToString());
                    }
                    else
                    {
                        builder.AppendLine("FAILED");
                    }
                }

                // The full dump goes to Trace level, while the earlier Info line carries only the
                // URI and the time.
                Log.Trace(LogCategory.Network | LogCategory.Performance, $@"{Environment.NewLine}{builder}{Environment.NewLine}");
            }
            catch (Exception traceException)
            {
                Log.Warn(LogCategory.Network | LogCategory.Performance, $"Unable to trace request {request.RequestUri}", traceException);
            }
        }
    }
}
