/*
 * Turns feature icon clicks into actions. On start it subscribes to the aggregator's
 * FeatureIconClicked source and looks up each clicked icon in a fixed handler table. Each handler
 * does one of four things: publishes an event bus message, dispatches a bubbling controller event,
 * raises the scoreboard toggle, or runs a command from the factory. While a handler runs, the
 * subscription is removed, so further clicks are dropped rather than queued. The subscription is
 * restored afterwards only if the controller is still alive, and stopping the controller removes
 * it.
 */
using SYDENOR.Common.UI;
using BRITEVEX.Arena.UiConfigurations.Settings;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Payments.API.Contracts.Command;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.PlayerProfile.API;
using SM.Segmentation.API;
using BRITEVEX.Shared.Navigation.Events;
using BRITEVEX.Shared.SlotoClub.ClubArena;
using BRITEVEX.Shared.SlotoClub.Command;
using BRITEVEX.Tournamania.API.Contracts;
using EventBus;
using EventBus.Extensions;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Cgs;
using Core.Controllers.Infra.Events;
using Core.Utils;
using BRITEVEX.Arena.Arena.Events;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Arena.Arena.Features.Events;
using BRITEVEX.Arena.Contracts;
using BRITEVEX.Shared.TotalRewardsSocial;

namespace BRITEVEX.Arena.Arena.Features
{
    public class FeatureIconEventHandlerController : ControllerBase
    {
        private readonly FeatureIconEventAggregator _featureIconEventAggregator;
        private readonly ITournamaniaService _tournamaniaService;
        private readonly IFeatureProvider _featureProvider;
        private readonly ICommandFactory _commandFactory;
        private readonly ScoreboardEventsAggregator _scoreboardEventsAggregator;
        private readonly IEventBusPublisher _eventBusPublisher;
        /// <summary>
        /// Maps each supported icon to its handler; a clicked icon with no entry is ignored, apart
        /// from the unsubscribe and resubscribe cycle.
        /// </summary>
        private readonly Dictionary<FeatureIcon, Func<Task>> _handlers;

        public FeatureIconEventHandlerController(FeatureIconEventAggregator featureIconEventAggregator, ITournamaniaService tournamaniaService,
            IFeatureProvider featureProvider, ICommandFactory commandFactory,
            ScoreboardEventsAggregator scoreboardEventsAggregator, IEventBusPublisher eventBusPublisher)
        {
            this._featureIconEventAggregator = featureIconEventAggregator;
            this._tournamaniaService = tournamaniaService;
            this._featureProvider = featureProvider;
            this._commandFactory = commandFactory;
            this._scoreboardEventsAggregator = scoreboardEventsAggregator;
            this._eventBusPublisher = eventBusPublisher;
            this._handlers = new Dictionary<FeatureIcon, Func<Task>>()
            {
                {FeatureIcon.Tournaments, (Func<Task>) this.OnTournamaniaClicked},
                {FeatureIcon.SlotoCards, (Func<Task>) this.OnSlotoCardsClicked},
                {FeatureIcon.Lobby, (Func<Task>) this.OnLobbyClicked},
                {FeatureIcon.Classics, (Func<Task>) this.OnSlotoClassicsClicked},
                {FeatureIcon.Favorites, (Func<Task>) this.OnFavoritesClicked},
                {FeatureIcon.Boosters, (Func<Task>) this.OnBoostersClicked},
                {FeatureIcon.Scoreboard, (Func<Task>) this.OnScoreBoardClicked},
                {FeatureIcon.SnakesAndLadders, (Func<Task>) this.OnSnakeAndLaddersClicked},
                {FeatureIcon.Dashes, (Func<Task>) this.OnDashesClicked},
                {FeatureIcon.SlotoClub, (Func<Task>) this.OnSlotoClubClicked},
                {FeatureIcon.TelraniaRewards, (Func<Task>) this.OnTelraniaRewardsClicked},
                {FeatureIcon.HiddenObject, (Func<Task>) this.OnHiddenObjectClicked},
                {FeatureIcon.PlayerProfile, (Func<Task>) this.OnPlayerProfileClicked},
                {FeatureIcon.Stash, (Func<Task>) this.OnStashClicked},
            };
        }

        public override bool HasFastInitialization => true;

        protected override void OnInitialize()
        {
        }

        protected override void OnStart()
        {
            this._featureIconEventAggregator.FeatureIconClicked.Subscribe(this.OnFeatureIconClicked);
        }

        /// <summary>
        /// async void, so every exception is caught inside. Unsubscribing first blocks re-entry:
        /// for example, a second Boosters click while the payment page command is still pending is
        /// not handled at all.
        /// </summary>
        private async void OnFeatureIconClicked(FeatureIcon icon)
        {
            this._featureIconEventAggregator.FeatureIconClicked.Unsubscribe(this.OnFeatureIconClicked);
            var handlerFound = this._handlers.TryGetValue(icon, out var handler);
            if (handlerFound)
            {
                try
                {
                    // Awaiting the returned task keeps the subscription removed for the whole
                    // command, not just until the handler method returns.
                    await handler();
                }
                catch (Exception e)
                {
                    // Failures are only logged, so the code below still runs and clicks keep
                    // working after an error.
                    Log.Warn($"Feature icon {icon} handler failed", e);
                }
            }

            // If the controller was stopped or disposed during the await, it is not resubscribed;
            // without this check, a handler that finishes after OnStop would re-add a subscription
            // that nothing later removes.
            if (this.IsControllerAlive)
            {
                this._featureIconEventAggregator.FeatureIconClicked.Subscribe(this.OnFeatureIconClicked);
            }
        }

        protected override void OnStop()
        {
            this._featureIconEventAggregator.FeatureIconClicked.Unsubscribe(this.OnFeatureIconClicked);
        }

        protected override void OnDispose()
        {
        }

        private Task OnTournamaniaClicked()
        {
            // Publishes only when the tournaments segment is enabled and the service is not in
            // maintenance; otherwise the click does nothing.
            if (this._featureProvider.IsSegmentIdEnabled(GameFeature.Tournaments) && !this._tournamaniaService.IsMaintenance)
            {
                this._eventBusPublisher.PublishSimple("SM.Tournamania", "OpenTournamania");
            }

            return TaskUtils.CompletedTask;
        }

        private Task OnSlotoCardsClicked()
        {
            this.DispatchBubblingEvent(new ShowSlotoCardsEvent());
            return TaskUtils.CompletedTask;
        }

        private Task OnLobbyClicked()
        {
            this.DispatchBubblingEvent(new OpenDefaultRoomEvent(false));
            return TaskUtils.CompletedTask;
        }

        private Task OnSlotoClassicsClicked()
        {
            this.DispatchBubblingEvent(new OpenClassicRoomEvent());
            return TaskUtils.CompletedTask;
        }

        private Task OnFavoritesClicked()
        {
            this.DispatchBubblingEvent(new OpenFavoritesRoomEvent());
            return TaskUtils.CompletedTask;
        }

        private Task OnBoostersClicked()
        {
            // Returns the command's task, so the click stays blocked until the payment page
            // command completes.
            return this._commandFactory
                .Get<IOpenPaymentPageCommand>()
                .Execute(
                    this,
                    TransactionSourceType.PlayerProfile,
                    PaymentPageTabs.PAYMENT_PLAYER_BOOSTERS,
                    "");
        }

        private Task OnScoreBoardClicked()
        {
            this._scoreboardEventsAggregator.TogglePanel.Raise();
            return TaskUtils.CompletedTask;
        }

        private Task OnSnakeAndLaddersClicked()
        {
            this._eventBusPublisher.PublishSimple("Snakes", "ShowMap");

            return TaskUtils.CompletedTask;
        }

        private Task OnDashesClicked()
        {
            // This publish returns a task, so the await in OnFeatureIconClicked waits for it to
            // complete.
            return this._eventBusPublisher
                .PublishRequestWithoutResponseSafe("SM.Dashes"
                    , "OpenDashesArena"
                    , new OpenDashesArenaDto());
        }

        private Task OnSlotoClubClicked()
        {
            return this._commandFactory.Get<OpenSlotoClubArenaCommand>().Execute(this, SlotoClubArenaPage.WaitingTrackerPage);
        }

        private Task OnTelraniaRewardsClicked()
        {
            // Passes null and an empty string for the command's extra arguments.
            return this._commandFactory.Get<OpenOneRewardWidgetCommand>().Execute(this, null, "");
        }

        private Task OnHiddenObjectClicked()
        {
            // Sends the icon's GameFeature value to the arena topic instead of a feature-specific
            // one.
            this._eventBusPublisher.Publish("SM.Arena", "ArenaClickFeatureIcon", GameFeature.HiddenObject);

            return TaskUtils.CompletedTask;
        }

        private Task OnPlayerProfileClicked()
        {
            this._eventBusPublisher.Publish("SM.PlayerProfile", "OpenPlayerProfile", PlayerProfilePageType.Main);

            return TaskUtils.CompletedTask;
        }

        private Task OnStashClicked()
        {
            // Same message as the player profile handler; only the page type differs, here Stash
            // instead of Main.
            this._eventBusPublisher.Publish("SM.PlayerProfile", "OpenPlayerProfile", PlayerProfilePageType.Stash);

            return TaskUtils.CompletedTask;
        }
    }
}
