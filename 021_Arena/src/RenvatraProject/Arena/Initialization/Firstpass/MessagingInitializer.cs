/*
 * Starts messaging during the authenticated first-pass initialization without waiting for it to
 * finish. It starts the fallback service, begins the main messaging connection, then starts the
 * debug messaging services in sequence. Execute returns an already completed task, so
 * initialization moves on while the connection is still pending, and connection failures are only
 * logged.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Core.Utils;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Messaging;
using BRITEVEX.Messaging.Fallback;
using BRITEVEX.Messaging.Stomp;
using BRITEVEX.Shared.Collectibles;
using XLog;

namespace BRITEVEX.Arena.Init.Firstpass
{
    public class MessagingInitializer : IAuthenticatedFirstpassInitializer
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(MessagingInitializer));
        private readonly IRenvatraMessagingService _messagingService;
        private readonly IRenvatraMessagingFallbackService _messagingFallbackService;
        private readonly IRenvatraMessagingDebugService _renvatraMessagingDebugService;
        private readonly ICollectiblesMessagingDebugService _collectiblesMessagingDebugService;
        private readonly IRenvatraRawMessengerDebugService _rawMessengerDebugService;
        private ControllerBase _controller;

        public MessagingInitializer(
            IRenvatraMessagingService messagingService,
            IRenvatraMessagingDebugService renvatraMessagingDebugService,
            IRenvatraMessagingFallbackService messagingFallbackService,
            ICollectiblesMessagingDebugService collectiblesMessagingDebugService,
            IRenvatraRawMessengerDebugService rawMessengerDebugService)
        {
            _messagingService = messagingService;
            _messagingFallbackService = messagingFallbackService;
            _renvatraMessagingDebugService = renvatraMessagingDebugService;
            _collectiblesMessagingDebugService = collectiblesMessagingDebugService;
            _rawMessengerDebugService = rawMessengerDebugService;
        }

        public Task Execute(ControllerBase controller)
        {
            _controller = controller;
            try
            {
                _messagingFallbackService.Start();
                // A default CancellationToken can never be cancelled, so this connection attempt
                // is not tied to the controller's stop token.
                var res = _messagingService.Connect(new CancellationToken());
                // The continuation only logs a faulted connection, unwrapping the task's
                // AggregateException to its inner exception for the message.
                res.GetAwaiter().OnCompleted(() =>
                {
                    if(res.Status == TaskStatus.Faulted)
                    {
                        Log.Error($"MessagingService connection failed, exception: {res.Exception.InnerException}.");
                    }
                });
                // Not awaited and its task is discarded; an async method stores its exceptions in
                // that task, so none of them reach the catch below.
                StartMessagingDebugServices(_controller.StopToken);
            }
            catch
            {
                Log.Error("MessagingService connection failed.");
            }

            // Wraps a completed task in another completed task, so callers see Execute as finished
            // at once.
            return Task.FromResult(Task.CompletedTask);
        }

        private async Task StartMessagingDebugServices(CancellationToken stopToken)
        {
            // Each start follows an await of TaskUtils.InterruptIfCanceled on the stop token. The
            // order is raw messenger, then messaging, then collectibles, and the raw messenger's
            // Start is not awaited.
            await TaskUtils.InterruptIfCanceled(stopToken);
            _rawMessengerDebugService.Start();

            await TaskUtils.InterruptIfCanceled(stopToken);
            await _renvatraMessagingDebugService.Start();

            await TaskUtils.InterruptIfCanceled(stopToken);
            await _collectiblesMessagingDebugService.Start();
        }
    }
}
