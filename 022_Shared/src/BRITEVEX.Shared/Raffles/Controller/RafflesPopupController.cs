/*
 * Keeps raffle push messages subscribed while this controller runs. On start it registers a
 * got-tickets handler and a raffle-win handler through the raffles API, and on stop it disposes
 * every subscription it kept. Subscriptions arrive asynchronously, so the combined start task is
 * remembered and awaited on stop. Each subscription is kept only if the controller is still alive
 * when it arrives.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;
using BRITEVEX.Shared.Raffles.API;
using BRITEVEX.Shared.Raffles.Model.Dto;
using BRITEVEX.Shared.Raffles.Service;

namespace BRITEVEX.Shared.Raffles.Controller
{
    using UIFactory = SYDENOR.Common.View.UIFactory;
    public class RafflesPopupController : SYDENOR.Common.Controllers.Infra.UIControllerBase
    {
        private readonly IRafflesApi _rafflesApi;
        private readonly IRafflesService _rafflesService;
        private readonly IOverlayFactory _overlayFactory;
        private readonly ICommandFactory _commandFactory;
        private readonly IRemoteAssetsHandler _remoteAssetsHandler;
        /// <summary>
        /// Subscriptions kept while alive; emptied on stop after each one is disposed.
        /// </summary>
        private readonly List<IDisposable> _subscriptions;

        /// <summary>
        /// Completes when both subscribe calls have finished; set in OnStart.
        /// </summary>
        private Task _initializationTask;

        public RafflesPopupController(
            UIFactory uiFactory,
            IOverlayFactory overlayFactory,
            IRafflesApi rafflesApi,
            ICommandFactory controllerFactory,
            IRemoteAssetsHandler remoteAssetsHandler,
            IRafflesService rafflesService) : base(uiFactory, overlayFactory)
        {
            _rafflesApi = rafflesApi;
            _overlayFactory = overlayFactory;
            _commandFactory = controllerFactory;
            _remoteAssetsHandler = remoteAssetsHandler;
            _rafflesService = rafflesService;
            _subscriptions = new List<IDisposable>();
        }

        protected override void OnInitialize()
        {
        }

        protected override void OnStart()
        {
            // The got-tickets handler gets this controller so it can use its stop token and view
            // context.
            var tasks = new[]
            {
                SubscribeMessage(Message.GotTickets,
                    new GotRaffleTicketsMessageHandler(_remoteAssetsHandler, _overlayFactory, this, _rafflesService,
                        _commandFactory)),
                SubscribeMessage(Message.WinRaffle, new RaffleWinMessageHandler(_rafflesService))
            };

            _initializationTask = Task.WhenAll(tasks);
        }

        protected override async void OnStop()
        {
            // Waiting here lets any subscribe call still in flight either join the list or dispose
            // itself before the list is cleared.
            await _initializationTask;
            foreach (var subscription in _subscriptions)
            {
                subscription.Dispose();
            }

            _subscriptions.Clear();
        }

        protected override void OnDispose()
        {
        }

        private async Task SubscribeMessage<TPayload>(Message message, GenericMessageHandler<TPayload> handler)
        {
            var subscription =
                await _rafflesApi.SubscribeMessage<TPayload>(message, m => { handler.HandleMessage(m); });

            // If the controller stopped while subscribing, the new subscription is disposed at
            // once instead of being kept.
            if (IsControllerAlive)
            {
                _subscriptions.Add(subscription);
            }
            else
            {
                subscription.Dispose();
            }
        }
    }
}
