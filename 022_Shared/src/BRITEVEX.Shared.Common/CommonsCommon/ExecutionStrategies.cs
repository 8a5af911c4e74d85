/*
 * Wraps asynchronous operations in retry loops. When an operation fails with a network exception,
 * throws a chosen exception type, or returns a result that matches a condition, a popup is built
 * through TaskUtils.Run and shown modally through the supplied view context. The operation then
 * runs again unless the user cancels the popup or the token is cancelled. Void overloads adapt to
 * the generic ones by returning Unit.Nothing. The two RetryWithProgressiveTimeoutOn methods show
 * no popup and instead wait between attempts, with a delay that starts at 7.5 seconds and doubles
 * each time. Each popup is disposed after showing when it implements IDisposable.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Core;
using EventStreaming;
using Evtero;
using Evtero.Ext;
using SYDENOR.Common;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.Common.Views;

namespace BRITEVEX.Shared.Common
{
    public partial class ExecutionStrategies : BasicExecutionStrategies
    {
        /// <summary>
        /// Builds every popup shown by these methods.
        /// </summary>
        private readonly UIFactory _uiFactory;
        /// <summary>
        /// Receives one ConnectionLostPopupEvent just before each connection-lost popup is shown by
        /// the connection and condition retry methods.
        /// </summary>
        private readonly IEventStreaming _es;

        public ExecutionStrategies(UIFactory uiFactory, IEventStreaming es)
        {
            _uiFactory = uiFactory;
            _es = es;
        }

        /// <summary>
        /// Executes given function, shows connection lost popup if there was a problem with internet
        /// and loops back to original function after having shown the popup.
        /// </summary>
        public async Task RetryIfNoInternetWithReconnectPopup(
            Func<Task> funcOfTask,
            IViewContext viewContext,
            CancellationToken token)
        {
            // Guard call requiring the UI thread, since the loop shows modal popups through
            // viewContext.
            Evtero.Src.Utils.Guard.EnsureThread(Evtero.Src.Utils.Guard.ThreadType.UI);

            // Ends only when funcOfTask completes or the token is found cancelled after a failure;
            // the popup result is ignored, so closing it always leads to another attempt.
            while (true)
            {
                try
                {
                    // Exceptions other than BadResponseException and NoResponseException propagate
                    // to the caller.
                    await funcOfTask();
                    return;
                }
                catch (BadResponseException)
                {
                }
                // local or remote connection lost (or proxy no respond in due time).
                catch (NoResponseException)
                {
                }

                // Cancellation is checked only after a failed attempt; a cancel during a
                // successful call does not change the outcome.
                if (token.IsCancellationRequested)
                {
                    return;
                }

                // in any case we have to request user's permission
                var popup = await Evtero.Ext.TaskUtils.Run<ConnectionLostPopup>(CreateConnectionLostPopup);

                try
                {
                    // Checked again because awaiting the popup creation gives the token time to be
                    // cancelled.
                    if (token.IsCancellationRequested)
                    {
                        return;
                    }

                    // log this event to analytics
                    _es.SendEvent(new ConnectionLostPopupEvent());

                    var resultTask = await viewContext.ShowModal(popup, token);
                }
                finally
                {
                    (popup as IDisposable)?.Dispose();
                }
            }
        }

        /// <summary>
        /// Adapts a void operation; a cancel yields Unit.Nothing, which is discarded.
        /// </summary>
        public async Task RetryIfNoInternetWithPopup(
            Func<Task> funcOfTask,
            IViewContext viewContext,
            CancellationToken token)
        {
            await RetryIfNoInternetWithPopup(async () =>
            {
                await funcOfTask();
                return Unit.Nothing;
            }, viewContext, Unit.Nothing, token);
        }

        public Task<T> RetryIfNoInternetWithPopup<T>(Func<Task<T>> funcOfTask, IViewContext viewContext)
        {
            // Without a token, the loop stops only when funcOfTask succeeds, the user cancels the
            // popup, or a local connection error occurs; default(T) is returned in the last two
            // cases.
            return RetryIfNoInternetWithPopup(funcOfTask, viewContext, default(T), CancellationToken.None);
        }

        public async Task<T> RetryIfNoInternetWithPopup<T>(
            Func<Task<T>> funcOfTask,
            IViewContext viewContext,
            T valueOnCancel,
            CancellationToken token,
            CancellationTokenSource popupCancellationSource = null)
        {
            Evtero.Src.Utils.Guard.EnsureThread(Evtero.Src.Utils.Guard.ThreadType.UI);

            if (popupCancellationSource != null)
            {
                token = CancellationTokenSource
                    .CreateLinkedTokenSource(token, popupCancellationSource.Token)
                    .Token;
            }

            while (true)
            {
                // Reset on each attempt so that a BadResponseException after a local failure shows
                // the generic text again.
                var isLocal = false;

                try
                {
                    return await funcOfTask();
                }
                catch (BadResponseException)
                {
                }
                // local or remote connection lost (or proxy no respond in due time).
                catch (NoResponseException e)
                {
                    // IsLocal decides both the popup text and whether retrying may continue after
                    // the popup.
                    isLocal = e.IsLocal;
                }

                if (token.IsCancellationRequested)
                {
                    return valueOnCancel;
                }

                // in any case we have to request user's permission
                Func<ConnectionLostPopup> func = isLocal
                    ? (Func<ConnectionLostPopup>)CreateConnectionLostPopupWithLocalNetErrorText<T>
                    : CreateConnectionLostPopup<T>;
                var popup = await Evtero.Ext.TaskUtils.Run(func, token);

                using (popup as IDisposable)
                {
                    if (token.IsCancellationRequested)
                    {
                        return valueOnCancel;
                    }

                    // log this event to analytics
                    _es.SendEvent(new ConnectionLostPopupEvent());

                    var value = await viewContext.ShowModal(popup, token);
                    // A local failure ends the loop after one popup even when the user did not
                    // cancel: NoResponseException with IsLocal true leads to the local-text popup,
                    // and once it closes valueOnCancel is returned.
                    if (value.IsCancelled || isLocal)
                    {
                        popupCancellationSource?.Cancel();
                        return valueOnCancel;
                    }
                }
            }
        }

        /// <summary>
        /// Retries while retryCondition accepts the returned value, for example an error result
        /// rather than an exception, showing the popup from popupFunc between attempts.
        /// </summary>
        public async Task<T> RetryOnConditionWithPopup<T>(
            Func<Task<T>> funcOfTask,
            Func<T, bool> retryCondition,
            Func<ConnectionLostPopup> popupFunc,
            IViewContext viewContext,
            T valueOnCancel,
            CancellationToken token)
        {
            Evtero.Src.Utils.Guard.EnsureThread(Evtero.Src.Utils.Guard.ThreadType.UI);

            while (true)
            {
                // Exceptions from funcOfTask are not caught here and end the loop.
                T value = await funcOfTask();

                if (!retryCondition(value))
                {
                    return value;
                }
                
                if (token.IsCancellationRequested)
                {
                    return valueOnCancel;
                }

                // in any case we have to request user's permission
                var popup = await Evtero.Ext.TaskUtils.Run(popupFunc);

                using (popup as IDisposable)
                {
                    if (token.IsCancellationRequested)
                    {
                        return valueOnCancel;
                    }

                    // log this event to analytics
                    _es.SendEvent(new ConnectionLostPopupEvent());

                    var result = await viewContext.ShowModal(popup, token);

                    if (result.IsCancelled)
                    {
                        return valueOnCancel;
                    }
                }
            }
        }

        /// <summary>
        /// Adapts a void operation to the generic overload with Unit.Nothing as the fallback value.
        /// </summary>
        public async Task ShowErrorPopupOnRecoverableException(Func<Task> funcOfTask, IViewContext viewContext)
        {
            await ShowErrorPopupOnRecoverableException(async () =>
            {
                await funcOfTask();
                return Unit.Nothing;
            }, viewContext, Unit.Nothing);
        }

        /// <summary>
        /// Runs funcOfTask once with no retry; on an AppException it shows a GenericErrorPopup with
        /// the given text and returns defVal, while other exceptions propagate.
        /// </summary>
        public async Task<T> ShowErrorPopupOnRecoverableException<T>(
            Func<Task<T>> funcOfTask,
            IViewContext viewContext,
            T defVal,
            PopupTextDescriptor textDescriptor = null,
            CancellationToken token = default(CancellationToken))
        {
            Evtero.Src.Utils.Guard.EnsureThread(Evtero.Src.Utils.Guard.ThreadType.UI);

            try
            {
                return await funcOfTask();
            }
            catch (AppException)
            {
            }

            if (token.IsCancellationRequested)
            {
                return defVal;
            }

            var popup = await Evtero.Ext.TaskUtils.Run(() => _uiFactory
                .CreateAndInitialize<GenericErrorPopup>()
                .WithText(textDescriptor));

            try
            {
                if (token.IsCancellationRequested)
                {
                    return defVal;
                }

                await viewContext.ShowModal(popup, token);
            }
            finally
            {
                (popup as IDisposable)?.Dispose();
            }

            // defVal is returned whatever the popup result was.
            return defVal;
        }

        /// <summary>
        /// Retries the given function (case when the function returns a value).
        /// </summary>
        public async Task<TData> RetryWithProgressiveTimeoutOn<TData, TException>(
            Func<Task<TData>> func,
            int repeatTimes,
            TData defVal,
            CancellationToken cancellation = default(CancellationToken))
        {
            // repeatTimes counts total attempts: with 3, failures are followed by waits of 7500,
            // 15000 and 30000 ms, then defVal is returned, so the last wait also follows the final
            // failure.
            if (repeatTimes < 1)
            {
                throw new ArgumentException();
            }

            const int initialTimeout = 7500; // 7.5s
            int timeoutMs = initialTimeout;

            while (true)
            {
                // Unlike the popup methods, cancellation here throws instead of returning a
                // fallback value, and Task.Delay also throws if cancelled while waiting.
                cancellation.ThrowIfCancellationRequested();

                try
                {
                    return await func();
                }
                catch (Exception e) when (e is TException)
                {
                }

                // Exceptions not matching TException skip this delay and propagate immediately.
                await Task.Delay(timeoutMs, cancellation);

                timeoutMs = timeoutMs * 2;

                if (--repeatTimes <= 0)
                {
                    return defVal;
                }
            }
        }

        /// <summary>
        /// Retries the given function; case when the function returns void.
        /// </summary>
        public async Task RetryWithProgressiveTimeoutOn<TException>(
            Func<Task> func,
            int repeatTimes,
            CancellationToken cancellation = default(CancellationToken))
        {
            // Same attempt and delay rule as the overload above; after the last failure it returns
            // normally, so the caller cannot tell success from exhaustion.
            if (repeatTimes < 1)
            {
                throw new ArgumentException();
            }

            const int initialTimeout = 7500; // 7.5s
            int timeoutMs = initialTimeout;

            while (true)
            {
                cancellation.ThrowIfCancellationRequested();

                try
                {
                    await func();
                    return;
                }
                catch (Exception e) when (e is TException)
                {
                }

                await Task.Delay(timeoutMs, cancellation);

                timeoutMs = timeoutMs * 2;

                if (--repeatTimes <= 0)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Unlike the methods above, has no UI thread guard and sends no analytics event.
        /// </summary>
        public async Task<T> RetryWithPopupOn<T, TException>(
            Func<Task<T>> funcOfTask,
            IViewContext viewContext,
            Func<Popup<Unit>> popupFunc, 
            T valueOnCancel,
            CancellationToken token,
            Func<TException, bool> func = null) where TException : Exception
        {
            // The filter catches a TException when func is null or returns true; when func returns
            // false, the exception propagates and the loop ends.
            while (true)
            {
                try
                {
                    return await funcOfTask();
                }
                // if exception is not of the given type all [at least we suggest that] popups could be shown in such case [func is responsible for that]
                catch (TException exc) when (func?.Invoke(exc) != false)
                {
                    // Only a cancel noticed after a caught failure stops the loop here; the token
                    // is not checked before the first attempt.
                    if (token.IsCancellationRequested)
                    {
                        return valueOnCancel;
                    }

                    var popup = await Evtero.Ext.TaskUtils.Run(popupFunc);

                    using (popup as IDisposable)
                    {
                        if (token.IsCancellationRequested)
                        {
                            return valueOnCancel;
                        }

                        // Any result that is not cancelled leads to another attempt.
                        var result = await viewContext.ShowModal(popup, token);

                        // if popup was explicitly cancelled then stop retrying
                        if (result.IsCancelled)
                        {
                            return valueOnCancel;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Void form; funcOfTask is wrapped to return Unit.Nothing, which is also the cancel value.
        /// </summary>
        public Task RetryWithPopupOn<TException>(
            Func<Task> funcOfTask,
            IViewContext viewContext,
            Func<Popup<Unit>> popupFunc,
            CancellationToken token,
            Func<TException, bool> func = null) where TException : Exception
        {
            return RetryWithPopupOn(
                async () =>
                {
                    await funcOfTask();
                    return Unit.Nothing;
                },
                viewContext,
                popupFunc,
                Unit.Nothing,
                token,
                func);
        }

        /// <summary>
        /// The popup has no close button and is used by the reconnect loop, which ignores the popup
        /// result.
        /// </summary>
        private ConnectionLostPopup CreateConnectionLostPopup()
        {
            return _uiFactory
                .CreateAndInitialize<ConnectionLostPopup>()
                .SetGenericErrorText()
                .WithoutCloseButton();
        }

        /// <summary>
        /// Selected when a NoResponseException reports IsLocal, which ends retrying once the popup
        /// closes.
        /// </summary>
        private ConnectionLostPopup CreateConnectionLostPopupWithLocalNetErrorText<T>()
        {
            return _uiFactory
                .CreateAndInitialize<ConnectionLostPopup>()
                .SetLocalConnectionErrorText();
        }

        /// <summary>
        /// Generic text, keeping the close button, for remote failures and BadResponseException.
        /// </summary>
        private ConnectionLostPopup CreateConnectionLostPopup<T>()
        {
            return _uiFactory
                .CreateAndInitialize<ConnectionLostPopup>()
                .SetGenericErrorText();
        }
    }
}
