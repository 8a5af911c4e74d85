/*
 * Request pipeline that API wrappers route their calls through. The protected MakeRequest,
 * MakeRequestSafe and MakeRawRequest variants can wrap a call in WithSilentRetry, then hand it to
 * the private MakeRequest. That method runs an optional preprocessor and performs the call. On an
 * ApiResponseException it lets the first matching exception processor act, then retries once. One
 * static reader-writer lock keeps preprocessor and processor work apart from in-flight requests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SYDENOR.Common.Network;
using ApiCommunication.Network;
using BRITEVEX.Shared.API.Model;
using BRITEVEX.Shared.Logging;
using Nito.AsyncEx;
using XLog;

namespace BRITEVEX.Shared.API.Infra
{
    public class ApiBase
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("ApiBase");
        /// <summary>
        /// Static, so exclusion spans every ApiBase instance: a writer waits for current reader
        /// holders and holds off new ones.
        /// </summary>
        private static readonly AsyncReaderWriterLock Lock = new AsyncReaderWriterLock();

        protected readonly ApiRequestManager ApiRequestManager;

        public ApiBase(ApiRequestManager apiRequestManager)
        {
            ApiRequestManager = apiRequestManager;
        }

        public IRequestPreprocessor Preprocessor { get; set; }
        
        public IEnumerable<IExceptionProcessor> Processors {get; set; }

        /// <summary>
        /// requestFunc is invoked inside each lambda, so the request body is rebuilt for every
        /// attempt, including the one after an exception processor.
        /// </summary>
        protected virtual Task<T> MakeRequest<T>(RpcAddress rpcAddress, Func<object> requestFunc, bool withSilentRetry = false) where T : class
        {
            return withSilentRetry
                ? MakeRequest(() => WithSilentRetry(rpcAddress, () => ApiRequestManager.MakeRequest<T>(rpcAddress, requestFunc())))
                : MakeRequest(() => ApiRequestManager.MakeRequest<T>(rpcAddress, requestFunc()));
        }

        protected Task<UniformResponse<T>> MakeRequestSafe<T>(RpcAddress rpcAddress, Func<object> requestFunc, bool withSilentRetry, params long[] allowedErrorCodes) where T : class
        {
            return withSilentRetry
                ? MakeRequest(() => WithSilentRetry(rpcAddress, () => ApiRequestManager.MakeSafeRequest<T>(rpcAddress, requestFunc(), allowedErrorCodes)))
                : MakeRequest(() => ApiRequestManager.MakeSafeRequest<T>(rpcAddress, requestFunc(), allowedErrorCodes));
        }

        protected virtual Task<ApiResponse<T>> MakeRawRequest<T>(RpcAddress rpcAddress, Func<object> requestFunc, bool withSilentRetry) where T : class
        {
            return withSilentRetry
                ? MakeRequest(() => WithSilentRetry(rpcAddress, () => ApiRequestManager.MakeRawRequest<T>(rpcAddress, requestFunc())))
                : MakeRequest(() => ApiRequestManager.MakeRawRequest<T>(rpcAddress, requestFunc()));
        }

        /// <summary>
        /// Only NoResponseException is retried; other exceptions pass straight out. With
        /// maxRetryCount 2, the first failure sets retryCount to 1, logs and loops, and the second
        /// reaches 2 and is rethrown, so there are at most two attempts.
        /// </summary>
        private async Task<T> WithSilentRetry<T>(RpcAddress rpcAddress, Func<Task<T>> request) where T : class
        {
            const int maxRetryCount = 2;
            var retryCount = 0;

            while (true)
            {
                try
                {
                    retryCount++;
                    return await request().ConfigureAwait(false);
                }
                catch (NoResponseException)
                {
                    if (retryCount == maxRetryCount)
                    {
                        throw;
                    }
                    
                    Log.Debug(LogCategory.Network | LogCategory.Api, $"Retrying request to '{rpcAddress}'");
                }
            }
        }

        private async Task<T> MakeRequest<T>(Func<Task<T>> request) where T : class
        {
            // Running under the writer lock keeps the preprocessor from overlapping any request
            // that holds the reader lock.
            if (Preprocessor != null && Preprocessor.ShouldRun())
            {
                using (await Lock.WriterLockAsync().ConfigureAwait(false))
                {
                    await Preprocessor.Run().ConfigureAwait(false);
                }
            }

            ApiResponseException exception;
            // The reader lock is taken only when Processors is set; otherwise the using statement
            // receives null, which C# allows, and the request runs unlocked.
            using (Processors != null ? await Lock.ReaderLockAsync().ConfigureAwait(false) : null)
            {
                try
                {
                    return await request().ConfigureAwait(false);
                }
                catch (ApiResponseException e)
                {
                    Log.Warn(LogCategory.Network | LogCategory.Api, "Unable to make request", e);
                    exception = e;
                }
            }

            var processor = Processors?.FirstOrDefault(p => p.CanHandle(exception));
            if (processor != null)
            {
                using (await Lock.WriterLockAsync().ConfigureAwait(false))
                {
                    await processor.Process(exception).ConfigureAwait(false);
                }

                // This repeat runs outside both locks and outside the catch, so a second
                // ApiResponseException propagates without processing.
                return await request().ConfigureAwait(false);
            }
            
            // Reached when Processors is null or none can handle the error; two error codes map to
            // dedicated exceptions and any other rethrows the caught one.
            switch (exception.ErrorCode)
            {
                case -702L:
                    throw new ForceUpdateException();
                case -16L:
                    throw new ServerUnderMaintenanceException();
                default:
                    throw exception;
            }
        }
    }
}
