/*
 * Adds retry and error-popup strategies to ExecutionStrategies, each wrapping an asynchronous
 * function. Each retries after chosen failures until it succeeds, sees cancellation, passes a
 * retry limit or the user cancels a popup, and then returns a caller-given fallback instead of
 * throwing. RetryWithPopupOn is the popup loop that the Task overload and
 * RetryWithServiceErrorPopup build on. RetryWithServiceErrorPopup takes its popup from the view
 * UIFactory when the three-argument constructor supplied one, and from _uiFactory otherwise.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EventStreaming;
using Evtero;
using Evtero.Ext;
using SYDENOR.Common;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.Common.Views;
using BRITEVEX.CommonViews.Popups;

namespace BRITEVEX.Shared.Common
{
    public partial class ExecutionStrategies : IExecutionStrategies
    {
        /// <summary>
        /// Assigned only in the three-argument constructor, so any other constructor leaves it null
        /// and RetryWithServiceErrorPopup then uses _uiFactory.
        /// </summary>
        private readonly SYDENOR.Common.View.UIFactory _viewUiFactory;

        public ExecutionStrategies(UIFactory uiFactory, IEventStreaming es, SYDENOR.Common.View.UIFactory viewUiFactory)
            : this(uiFactory, es)
        {
            _viewUiFactory = viewUiFactory;
        }

        /// <summary>
        /// Without a handler this is just the five-argument overload. With one, the wrapped call
        /// retries at once on BadResponseException or NoResponseException while the handler reports
        /// an active reconnect flow, counting each attempt. Only when the flow has ended or the
        /// token is cancelled does the error reach the outer popup logic.
        /// </summary>
        public Task<T> RetryIfNoInternetWithPopup<T>(
            Func<Task<T>> funcOfTask,
            IViewContext viewContext,
            T valueOnCancel,
            CancellationToken token,
            CancellationTokenSource popupCancellationSource,
            ConnectionLostErrorHandler connectionLostErrorHandler)
        {
            if (connectionLostErrorHandler == null)
            {
                return RetryIfNoInternetWithPopup(funcOfTask, viewContext, valueOnCancel, token, popupCancellationSource);
            }

            return RetryIfNoInternetWithPopup(async () =>
            {
                while (true)
                {
                    try
                    {
                        var result = await funcOfTask();
                        // Both the success path and the give-up path below reset the handler.
                        connectionLostErrorHandler.Reset();
                        return result;
                    }
                    catch (Exception e) when (e is BadResponseException || e is NoResponseException)
                    {
                        if (token.IsCancellationRequested || !connectionLostErrorHandler.IsReconnectFlowActive())
                        {
                            connectionLostErrorHandler.Reset();
                            throw;
                        }

                        connectionLostErrorHandler.IncreaseReconnects();
                    }
                }
            }, viewContext, valueOnCancel, token, popupCancellationSource);
        }

        /// <summary>
        /// Calls funcOfTask at most maximumRetries + 1 times. With the default 1, a first
        /// TException sets retries to 1, which is not above 1, so it tries again; a second sets it
        /// to 2 and defaultValue is returned. Every caught exception reaches funcOnException,
        /// including the last. Other exception types propagate, and cancellation is checked only
        /// before each attempt.
        /// </summary>
        public async Task<T> RetryOnException<T, TException>(
            Func<Task<T>> funcOfTask,
            Action<TException> funcOnException,
            T defaultValue,
            CancellationToken cancellationToken,
            int maximumRetries = 1)
            where TException : Exception
        {
            var retries = 0;

            while (true)
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    return defaultValue;
                }

                try
                {
                    return await funcOfTask();
                }
                catch (TException e)
                {
                    funcOnException?.Invoke(e);

                    if (++retries > maximumRetries)
                    {
                        return defaultValue;
                    }
                }
            }
        }

        public Task<T> RetryOnException<T>(
            Func<Task<T>> funcOfTask,
            Action<Exception> funcOnException,
            T defaultValue,
            CancellationToken cancellationToken,
            int maximumRetries = 1)
        {
            return RetryOnException<T, Exception>(funcOfTask, funcOnException, defaultValue, cancellationToken, maximumRetries);
        }

        /// <summary>
        /// Retries funcOfTask after each matching failure for as long as the user confirms the
        /// popup. A null filter catches every TException, and a filter returning false lets that
        /// exception propagate. Each failure builds a new popup, and cancellation is checked again
        /// after the awaited build.
        /// </summary>
        public async Task<T> RetryWithPopupOn<T, TException>(
            Func<Task<T>> funcOfTask,
            IViewContext viewContext,
            Func<PopupV3<Unit>> createPopupFunc,
            T valueOnCancel,
            CancellationToken token,
            Func<TException, bool> func = null) where TException : Exception
        {
            while (true)
            {
                try
                {
                    return await funcOfTask();
                }
                catch (TException exc) when (func?.Invoke(exc) != false)
                {
                    if (token.IsCancellationRequested)
                    {
                        return valueOnCancel;
                    }

                    var popup = await Evtero.Ext.TaskUtils.Run(createPopupFunc);

                    // The popup is disposed after the modal closes if it implements IDisposable;
                    // otherwise the using does nothing.
                    using (popup as IDisposable)
                    {
                        if (token.IsCancellationRequested)
                        {
                            return valueOnCancel;
                        }

                        var result = await viewContext.ShowModal(popup, token);

                        // A cancelled modal ends the loop, and any other result goes round to call
                        // funcOfTask again.
                        if (result.IsCancelled)
                        {
                            return valueOnCancel;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adapts a plain Task to the generic loop, with Unit.Nothing as both result and cancel
        /// value, so the returned Task completes normally on cancellation.
        /// </summary>
        public Task RetryWithPopupOn<TException>(
            Func<Task> funcOfTask,
            IViewContext viewContext,
            Func<PopupV3<Unit>> createPopupFunc,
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
                createPopupFunc,
                Unit.Nothing,
                token,
                func);
        }

        /// <summary>
        /// Explicit interface member that converts the SYDENOR text descriptor to the shared type
        /// before forwarding.
        /// </summary>
        Task<T> IExecutionStrategies.ShowErrorPopupOnRecoverableException<T>(
            Func<Task<T>> funcOfTask,
            IViewContext viewContext,
            T defVal,
            SYDENOR.Common.Utils.PopupTextDescriptor textDescriptor,
            CancellationToken token)
        {
            return ShowErrorPopupOnRecoverableException(funcOfTask, viewContext, defVal, ToSharedText(textDescriptor), token);
        }

        /// <summary>
        /// Each failure creates a fresh ServiceErrorPopup from the view factory with the caller's
        /// text as given. Without that factory, a GenericErrorPopup from _uiFactory is used, with
        /// the text converted once before the loop.
        /// </summary>
        public Task<T> RetryWithServiceErrorPopup<T, TException>(
            Func<Task<T>> funcOfTask,
            IViewContext viewContext,
            T valueOnCancel,
            CancellationToken token,
            SYDENOR.Common.Utils.PopupTextDescriptor popupText = null,
            Func<TException, bool> func = null)
            where TException : Exception
        {
            if (_viewUiFactory != null)
            {
                return RetryWithPopupOn(funcOfTask, viewContext,
                    () => _viewUiFactory
                        .CreateAndInitialize<ServiceErrorPopup>()
                        .WithText(popupText),
                    valueOnCancel, token, func);
            }

            var sharedText = ToSharedText(popupText);
            return RetryWithPopupOn(funcOfTask, viewContext,
                () => _uiFactory
                    .CreateAndInitialize<BRITEVEX.Shared.Common.Views.GenericErrorPopup>()
                    .WithText(sharedText),
                valueOnCancel, token, func);
        }

        /// <summary>
        /// Fixes the exception type to ApiResponseException; the generic overload takes the
        /// exception type as its first type argument.
        /// </summary>
        public Task<T> ExecuteOnException<T>(Func<Task<T>> action, Func<Task> toDoOnException,
            Func<global::ApiCommunication.Exceptions.ApiResponseException, bool> predicate, T defaultVal)
        {
            return ExecuteOnException<global::ApiCommunication.Exceptions.ApiResponseException, T>(action, toDoOnException, predicate, defaultVal);
        }

        /// <summary>
        /// Null gives null; otherwise title, body and button name are copied into the shared
        /// descriptor.
        /// </summary>
        private static PopupTextDescriptor ToSharedText(SYDENOR.Common.Utils.PopupTextDescriptor text)
        {
            return text == null ? null : new PopupTextDescriptor(text.Title, text.Body, text.ButtonName);
        }
    }
}
