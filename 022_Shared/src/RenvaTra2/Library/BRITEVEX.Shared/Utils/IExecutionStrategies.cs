/*
 * Wraps an async operation, passed as a Func that returns a Task, in a retry or error-handling
 * policy. The policies are: retry with a popup in a view context when there is no internet, retry
 * on a given exception type, retry behind a custom or service-error popup, or show an error popup
 * on a recoverable exception. The generic forms take a fallback of the result type (valueOnCancel,
 * defaultValue or defVal).
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Evtero;
using SYDENOR.Common.UI;

namespace SYDENOR.Common.Utils
{
    public interface IExecutionStrategies : IBasicExecutionStrategies
    {
        Task RetryIfNoInternetWithPopup(Func<Task> funcOfTask, IViewContext viewContext, CancellationToken token);

        /// <summary>
        /// popupCancellationSource is kept apart from token; it is optional in this overload but
        /// must be passed in the one that also takes a ConnectionLostErrorHandler.
        /// </summary>
        Task<T> RetryIfNoInternetWithPopup<T>(Func<Task<T>> funcOfTask, IViewContext viewContext, T valueOnCancel,
            CancellationToken token, CancellationTokenSource popupCancellationSource = null);

        Task<T> RetryIfNoInternetWithPopup<T>(Func<Task<T>> funcOfTask, IViewContext viewContext, T valueOnCancel,
            CancellationToken token, CancellationTokenSource popupCancellationSource,
            ConnectionLostErrorHandler connectionLostErrorHandler);

        Task RetryIfNoInternetWithReconnectPopup(Func<Task> funcOfTask, IViewContext viewContext, CancellationToken token);

        /// <summary>
        /// maximumRetries defaults to 1; funcOnException takes a TException, and TException must
        /// derive from Exception.
        /// </summary>
        Task<T> RetryOnException<T, TException>(Func<Task<T>> funcOfTask, Action<TException> funcOnException, T defaultValue,
            CancellationToken cancellationToken, int maximumRetries = 1)
            where TException : Exception;

        /// <summary>
        /// createPopupFunc builds a PopupV3&lt;Unit&gt;; the optional func predicate takes a
        /// TException and returns a bool.
        /// </summary>
        Task<T> RetryWithPopupOn<T, TException>(Func<Task<T>> funcOfTask, IViewContext viewContext,
            Func<PopupV3<Unit>> createPopupFunc,
            T valueOnCancel, CancellationToken token, Func<TException, bool> func = null)
            where TException : Exception;

        Task RetryWithPopupOn<TException>(Func<Task> funcOfTask, IViewContext viewContext,
            Func<PopupV3<Unit>> createPopupFunc, CancellationToken token, Func<TException, bool> func = null)
            where TException : Exception;

        Task ShowErrorPopupOnRecoverableException(Func<Task> funcOfTask, IViewContext viewContext);

        /// <summary>
        /// Of the two overloads with this name, only this one takes an optional PopupTextDescriptor
        /// and a token that defaults to none.
        /// </summary>
        Task<T> ShowErrorPopupOnRecoverableException<T>(Func<Task<T>> funcOfTask, IViewContext viewContext, T defVal,
            PopupTextDescriptor textDescriptor = null, CancellationToken token = default(CancellationToken));

        Task<T> RetryWithServiceErrorPopup<T, TException>(Func<Task<T>> funcOfTask, IViewContext viewContext,
            T valueOnCancel, CancellationToken token, PopupTextDescriptor popupText = null,
            Func<TException, bool> func = null)
            where TException : Exception;

    }
}
