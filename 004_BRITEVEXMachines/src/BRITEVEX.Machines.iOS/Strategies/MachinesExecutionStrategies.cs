/*
 * Wraps an asynchronous call so that chosen failures show a modal popup on a given view context
 * and then resolve to a caller-supplied default value. Each public method runs the same sequence.
 * It checks it is on the UI thread, awaits the wrapped call, and returns its result on success. On
 * a matching exception it logs a warning, checks the cancellation token, builds the popup through
 * the shared UI factory, and shows it modally. It then disposes the popup and returns the default.
 * The error-code tables are shared by the bonus handlers.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EventStreaming;
using Evtero;
using Evtero.Ext;
using Evtero.Src.Utils;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.UI.Popups.BonusRestore;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Views;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.Resources;
using SYDENOR.Common.Utils;
using XLog;
using PopupTextDescriptor = BRITEVEX.Shared.Common.PopupTextDescriptor;

namespace BRITEVEX.Machines
{
    /// <summary>
    /// Each handler is a stateless wrapper apart from the injected factory and event stream, so one
    /// instance can serve many calls.
    /// </summary>
    public class MachinesExecutionStrategies : BasicExecutionStrategies
    {
        private readonly UIFactory _uiFactory;
        private readonly IEventStreaming _es;
        /// <summary>
        /// Codes are searched with Array.BinarySearch, so this table and the two below must stay
        /// sorted ascending or matches can be missed.
        /// </summary>
        private readonly long[] _bonusErrorCodes = { -5, 1105 };
        /// <summary>
        /// Matched against ApiResponseException.ErrorCode by
        /// ShowErrorOnBonusAlreadyPlayedResponseException; for example 12 is found at index 2 and
        /// the exception is absorbed.
        /// </summary>
        private readonly long[] _bonusAlreadyPlayedCodes = { 5, 12, 1101 };
        /// <summary>
        /// Codes that make ShowBonusRestore offer a restore popup instead of rethrowing; for
        /// example 1104 is found at index 1, while 40 gives a negative result and is rethrown.
        /// </summary>
        private readonly long[] _bonusRestoreCodes = { 37, 1104, 8888 };

        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(MachinesExecutionStrategies));

        public MachinesExecutionStrategies(UIFactory uiFactory, IEventStreaming es)
        {
            _uiFactory = uiFactory;
            _es = es;
        }

        /// <summary>
        /// Only BadResponseException and NoResponseException are absorbed here; any other exception
        /// from func propagates unchanged and no popup appears.
        /// </summary>
        public async Task<T> ShowErrorOnConnectionLostInBonus<T>(Func<Task<T>> func, IViewContext viewContext, T defaultValue, CancellationToken token)
        {
            Guard.EnsureThread(Guard.ThreadType.ui);
            try
            {
                return await func();
            }
            catch (BadResponseException exception)
            {
                Log.Warn(LogCategory.Machine | LogCategory.Api, "Unable to Show error in connection lost in Bonus, because of incorrect response", exception);
            }
            catch (NoResponseException exception)
            {
                Log.Warn(LogCategory.Machine | LogCategory.Api, "Failed Show error in connection lost in Bonus, because of no response", exception);
            }

            // If cancellation was requested while the call was failing, the popup is never built
            // and the default comes back at once.
            if (token.IsCancellationRequested)
                return defaultValue;

            // ReSharper disable once RedundantDelegateCreation
            var popup = await TaskUtils.Run(() => CreateConnectionLostPopup<T>());
            // The using block disposes the popup whether it was shown or skipped by the second
            // cancellation check.
            using (popup)
            {
                // Checked again because building the popup is awaited, and the token may have been
                // cancelled during that await.
                if (token.IsCancellationRequested)
                    return defaultValue;

                // The analytics event is sent only when the popup is really about to be shown, not
                // when cancellation skipped it.
                _es.SendEvent(new ConnectionLostPopupEvent());
                await viewContext.ShowModal(popup, token);
            }
            return defaultValue;
        }

        /// <summary>
        /// Retries funcOfTask in a loop. A restore code shows the popup: completion calls
        /// restoreBonus and ends with the default. Any other outcome awaits ignoreBonus and tries
        /// the call again, until it succeeds or the token is cancelled.
        /// </summary>
        public async Task<T> ShowBonusRestore<T>(Func<Task<T>> funcOfTask, IViewContext viewContext,
            Action restoreBonus, Func<Task> ignoreBonus, T defaultValue, CancellationToken token)
        {
            Guard.EnsureThread(Guard.ThreadType.ui);
            while (!token.IsCancellationRequested)
            {
                try
                {
                    return await funcOfTask();
                }
                catch (ApiResponseException exception)
                {
                    Log.Warn(LogCategory.Machine | LogCategory.Api, "Failed showing Bonus restore", exception);
                    // Every ApiResponseException is logged above, but only codes found in
                    // _bonusRestoreCodes go on to the popup; the rest are rethrown with their
                    // original stack by the bare throw.
                    if (Array.BinarySearch(_bonusRestoreCodes, exception.ErrorCode) < 0)
                        throw;
                }

                if (token.IsCancellationRequested)
                    return defaultValue;

                // ReSharper disable once RedundantDelegateCreation
                var popup = await TaskUtils.Run(() => CreateBonusRestorePopup<T>());
                OperationResult<Unit> opResult;
                using (popup)
                {
                    if (token.IsCancellationRequested)
                        return defaultValue;

                    // The modal result decides the branch below, so it is kept outside the using
                    // block, which has already disposed the popup by then.
                    opResult = await viewContext.ShowModal(popup, token);
                }
                // A completed modal counts as accepting the restore; restoreBonus is synchronous
                // and the method returns without calling funcOfTask again.
                if (opResult.IsCompleted)
                {
                    restoreBonus();
                    return defaultValue;
                }
                else if (!token.IsCancellationRequested)
                    await ignoreBonus();
            }
            // Reached only when the loop condition sees a cancelled token, including after
            // ignoreBonus returns during cancellation.
            return defaultValue;
        }

        /// <summary>
        /// Absorbs only codes in _bonusErrorCodes, for example -5, and shows a generic error popup;
        /// other API error codes are rethrown after being logged.
        /// </summary>
        public async Task<T> ShowErrorOnBonusResponseException<T>(Func<Task<T>> funcOfTask, IViewContext viewContext,
            T defVal, CancellationToken token)
        {
            Guard.EnsureThread(Guard.ThreadType.ui);
            try
            {
                return await funcOfTask();
            }
            catch (ApiResponseException exception)
            {
                Log.Warn(LogCategory.Machine | LogCategory.Api, "Failed Showing error on Bonus response", exception);
                // A negative BinarySearch result means the code is absent, so the exception is
                // passed on to the caller.
                if (Array.BinarySearch(_bonusErrorCodes, exception.ErrorCode) < 0)
                    throw;
            }

            if (token.IsCancellationRequested)
                return defVal;

            // Title, a two-line body joined with a CRLF, and a single button label all come from
            // the app resource strings.
            var textDescriptor = new PopupTextDescriptor(
                AppResources.Popups_title_OopsEMark,
                AppResources.Popups_line_YouPlayingSomewhereElse + "\r\n" + AppResources.Popups_line_ClosePlatform,
                AppResources.Popups_btnName_Ok);

            // ReSharper disable once RedundantDelegateCreation
            var popup = await TaskUtils.Run(() =>
                _uiFactory.CreateAndInitialize<GenericErrorPopup>()
                    .WithText(textDescriptor));
            using (popup)
            {
                if (token.IsCancellationRequested)
                    return defVal;

                await viewContext.ShowModal(popup, token);
            }

            return defVal;
        }

        /// <summary>
        /// Catches only the multisession exception type, with no error-code filtering, and shows
        /// the same two-line text as the bonus error handler.
        /// </summary>
        public async Task<T> ShowErrorOnMultisessionResponseException<T>(Func<Task<T>> funcOfTask, IViewContext viewContext,
            T defVal, CancellationToken token)
        {
            Guard.EnsureThread(Guard.ThreadType.ui);
            try
            {
                return await funcOfTask();
            }
            catch (BRITEVEX.Machines.Networking.Common.MultisessionResponseException exception)
            {
                // The warning is logged for every caught multisession exception, even when
                // cancellation then skips the popup.
                Log.Warn(LogCategory.Machine | LogCategory.Api, "Multisession response", exception);
            }

            if (token.IsCancellationRequested)
                return defVal;

            var textDescriptor = new PopupTextDescriptor(
                AppResources.Popups_title_OopsEMark,
                AppResources.Popups_line_YouPlayingSomewhereElse + "\r\n" + AppResources.Popups_line_ClosePlatform,
                AppResources.Popups_btnName_Ok);

            var popup = await TaskUtils.Run(() =>
                _uiFactory.CreateAndInitialize<GenericErrorPopup>()
                    .WithText(textDescriptor));
            using (popup)
            {
                if (token.IsCancellationRequested)
                    return defVal;

                await viewContext.ShowModal(popup, token);
            }

            return defVal;
        }

        /// <summary>
        /// Same shape as the bonus error handler, but filters on _bonusAlreadyPlayedCodes and uses
        /// the sorry title with the already-played line.
        /// </summary>
        public async Task<T> ShowErrorOnBonusAlreadyPlayedResponseException<T>(Func<Task<T>> funcOfTask, IViewContext viewContext,
            T defVal, CancellationToken token)
        {
            Guard.EnsureThread(Guard.ThreadType.ui);
            try
            {
                return await funcOfTask();
            }
            catch (ApiResponseException exception)
            {
                Log.Warn(LogCategory.Machine | LogCategory.Api, "Failed to show error on Bonus already played response", exception);
                // For example, code 1101 is found and handled here, while 1105 is absent from this
                // table and is rethrown.
                if (Array.BinarySearch(_bonusAlreadyPlayedCodes, exception.ErrorCode) < 0)
                    throw;
            }

            if (token.IsCancellationRequested)
                return defVal;

            // Built after the cancellation check, so no text work is done for a cancelled call.
            var textDescriptor = new PopupTextDescriptor(
                AppResources.Popups_title_Sorry,
                AppResources.Popups_line_AlreadyPlayedBonus,
                AppResources.Popups_btnName_Ok);

            // ReSharper disable once RedundantDelegateCreation
            var popup = await TaskUtils.Run(() =>
                _uiFactory.CreateAndInitialize<GenericErrorPopup>()
                    .WithText(textDescriptor));
            using (popup)
            {
                if (token.IsCancellationRequested)
                    return defVal;

                await viewContext.ShowModal(popup, token);
            }

            return defVal;
        }

        /// <summary>
        /// Catch-all for ApiResponseException of any error code; it shows a generic error popup
        /// without custom text.
        /// </summary>
        public async Task<T> ShowErrorOnApiResponseException<T>(Func<Task<T>> funcOfTask, IViewContext viewContext,
            T defaultValue, CancellationToken token)
        {
            Guard.EnsureThread(Guard.ThreadType.ui);
            try
            {
                return await funcOfTask();
            }
            catch (ApiResponseException exception)
            {
                // Unlike the bonus handlers, there is no code check here, so no
                // ApiResponseException escapes this wrapper.
                Log.Warn(LogCategory.Machine | LogCategory.Api, "Failed to show error on Api response", exception);
            }

            if (token.IsCancellationRequested)
                return defaultValue;

            // ReSharper disable once RedundantDelegateCreation
            var popup = await TaskUtils.Run(() => CreateGenericErrorPopup<T>());
            using (popup)
            {
                if (token.IsCancellationRequested)
                    return defaultValue;

                await viewContext.ShowModal(popup, token);
            }
            return defaultValue;
        }

        /// <summary>
        /// The popup gets its local connection error text before it is returned.
        /// </summary>
        private ConnectionLostPopup CreateConnectionLostPopup<T>()
        {
            return _uiFactory.CreateAndInitialize<ConnectionLostPopup>()
                .SetLocalConnectionErrorText();
        }

        /// <summary>
        /// Returned as created and initialized by the factory, with no extra text setup.
        /// </summary>
        private BonusRestorePopup CreateBonusRestorePopup<T>()
        {
            return _uiFactory.CreateAndInitialize<BonusRestorePopup>();
        }

        /// <summary>
        /// Used only by ShowErrorOnApiResponseException; the other error handlers build their
        /// GenericErrorPopup inline so they can attach text.
        /// </summary>
        private GenericErrorPopup CreateGenericErrorPopup<T>()
        {
            return _uiFactory.CreateAndInitialize<GenericErrorPopup>();
        }
    }
}
