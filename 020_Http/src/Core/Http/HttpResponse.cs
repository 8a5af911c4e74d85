/*
 * Carries the outcome of one request in one of three states, chosen by the constructor used:
 * canceled, successful with a result, or failed with a captured exception. Callers can read the
 * flags or call GetResult, which goes through EnsureSuccess and so throws for anything but
 * success. ToString gives a readable dump of the request and response for logs.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.ExceptionServices;
using Core.Utils;
using StringBuilderPool = BRITEVEX.Shared.StaticStringBuilderPool;

namespace Core.Http
{
    public class HttpResponse<T>
    {
        private readonly T _result;
        private readonly ExceptionDispatchInfo _exceptionInfo;
        public readonly HttpRequest Request;
        public readonly long ResponseTime;
        public readonly HttpStatusCode? StatusCode;

        public readonly bool IsSuccessful;
        public readonly bool IsCanceled;
        public readonly bool IsFailed;
        public readonly bool IsLocalException;

        /// <summary>
        /// Canceled state: there is no status code, ResponseTime is -1, and the response is counted
        /// as a local exception.
        /// </summary>
        public HttpResponse(HttpRequest request)
        {
            Request = request;
            ResponseTime = -1;
            IsSuccessful = false;
            IsCanceled = true;
            IsFailed = false;
            IsLocalException = true;
        }

        public HttpResponse(HttpRequest request, T result, long responseTime, HttpStatusCode statusCode)
        {
            Request = request;
            _result = result;
            ResponseTime = responseTime;
            StatusCode = statusCode;
            IsSuccessful = true;
            IsCanceled = false;
            IsFailed = false;
        }

        public HttpResponse(HttpRequest request, Exception e, long responseTime, HttpStatusCode? statusCode = null)
        {
            Request = request;
            // Capturing keeps the original stack trace, so EnsureSuccess can rethrow it later
            // unchanged.
            _exceptionInfo = ExceptionDispatchInfo.Capture(e);
            ResponseTime = responseTime;
            StatusCode = statusCode;
            IsSuccessful = false;
            IsCanceled = false;
            IsFailed = true;
            // && binds before ||, so this is true with no status code, or with a 404 while no
            // network is available; a 500 response gives false.
            IsLocalException = !StatusCode.HasValue || StatusCode == HttpStatusCode.NotFound && !NetworkInterface.GetIsNetworkAvailable();
        }

        public T GetResult()
        {
            EnsureSuccess();
            return _result;
        }

        public void EnsureSuccess()
        {
            if (IsSuccessful) return;
            if (IsCanceled) throw new OperationCanceledException("HttpRequest canceled.");
            // Only failed responses get this far, so _exceptionInfo is set.
            _exceptionInfo.Throw();
        }

        public override string ToString()
        {
            var toString = StringBuilderPool.Get();
            toString.AppendFormat("Uri: {0}", Request.Uri);
            toString.AppendLine();
            if (!string.IsNullOrEmpty(Request.Query))
            {
                toString.AppendFormat("Form: {0}", Request.Query);
                toString.AppendLine();
            }
            toString.Append("Response ");
            // The status is written as a number, for example (404).
            if (StatusCode.HasValue) toString.AppendFormat("({0})", (int)StatusCode.Value);
            toString.AppendLine(": ");
            // Result and exception lines appear only when set, so a canceled response ends after
            // the Response line.
            if (_result != null) toString.AppendLine(_result.ToString());
            if (_exceptionInfo != null) toString.AppendLine("Exception --> " + _exceptionInfo.SourceException);
            return toString.ToString();
        }
    }
}
