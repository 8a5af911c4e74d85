/*
 * Handles deeplinks that reach the deeplinking service while the controller runs, by running a
 * process-deeplinks command for each notification. A one-slot semaphore makes these runs take
 * place one at a time, so notifications that arrive mid-run wait their turn. A free-spins result
 * is raised as a bubbling event.
 */
using SYDENOR.Common;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Logging;
using BRITEVEX.Arena.Arena.Deeplink;
using BRITEVEX.Arena.Arena.Deeplink.Commands;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Shared.Deeplinking;
using BRITEVEX.Shared.Navigation.Events;
using XLog;
using System;
using Nito.AsyncEx;

namespace BRITEVEX.Arena.Panels.TopPanelParts
{
    public class DeeplinkingController : ControllerBase
    {
        private readonly DeeplinkingService _deeplinkingService;
        private readonly CommandFactory _commandFactory;
        /// <summary>
        /// A count of one makes this a mutex, and it is released in the finally block so that a
        /// failing command does not block later deeplinks.
        /// </summary>
        private readonly AsyncSemaphore _deeplinkProcessSemaphore = new AsyncSemaphore(1);

        public DeeplinkingController(DeeplinkingService deeplinkingService, CommandFactory commandFactory)
        {
            _deeplinkingService = deeplinkingService;
            _commandFactory = commandFactory;
        }

        public override bool HasFastInitialization => true;

        private static readonly Logger Log = LogManager.Default.GetLogger("DeeplinkingController", null);

        protected override void OnInitialize()
        {
        }

        protected override void OnStart()
        {
            _deeplinkingService.DeeplinkAdded += OnDeeplinkAdded;
        }

        protected override void OnStop()
        {
            // Unsubscribing pairs with OnStart, so a restarted controller does not handle each
            // deeplink twice.
            _deeplinkingService.DeeplinkAdded -= OnDeeplinkAdded;
        }

        protected override void OnDispose()
        {
        }

        private async void OnDeeplinkAdded()
        {
            try
            {
                // If the stop token cancels while waiting, the semaphore was never taken, so the
                // handler returns without releasing it.
                await _deeplinkProcessSemaphore.ProperWaitAsync(StopToken);
            }
            catch (OperationCanceledException)
            {
                Log.Trace(LogCategory.Feature, "Deep linking cancelled", null);
                return;
            }

            try
            {
                DeeplinkResult result = await _commandFactory.Get<ProcessDeeplinksCommand>().Execute(this);
                // Only CollectFreeSpins results raise an event here; other result types are
                // ignored.
                if (result.Type == DeeplinkResultType.CollectFreeSpins)
                {
                    DispatchBubblingEvent(new CollectFreeSpinsEvent(result.FreeSpinsAmount, false));
                }
            }
            finally
            {
                _deeplinkProcessSemaphore.Release();
            }
        }
    }
}
