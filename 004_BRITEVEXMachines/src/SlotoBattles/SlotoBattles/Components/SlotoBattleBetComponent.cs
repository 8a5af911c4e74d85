/*
 * Shows the sloto battles tooltip once two things have been seen, in either order: a
 * battle-created reload message from the messaging service and a running status of true from the
 * event bus. Every reload message also publishes a reload bets request to the response tracker,
 * whatever its payload. Subscriptions are made from OnInitialize and released in OnDispose.
 */
using EventBus;
using EventBus.Extensions;
using Messaging;
using BRITEVEX.Machines.Slots.Components.Tooltips.Implementations.Events;
using BRITEVEX.Machines.Slots.Components.Tooltips.Types;
using BRITEVEX.Messaging;
using System;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;

namespace BRITEVEX.Machines.Slots.Components
{
    public class SlotoBattleBetComponent : SlotComponentBase
    {
        private const string SlotoBattleReloadBetsMessage = "RELOAD_BETS";
        private const string SlotoBattleCreatedMessage = "BATTLE_CREATED";

        private readonly IEventBusPublisher _eventBusPublisher;
        private readonly IEventBusSubscriber _eventBusSubscriber;
        private readonly IRenvatraMessagingService _renvatraMessagingService;

        private IDisposable _messengerSubscriptionTokens;
        private IDisposable _eventSubscriptionToke;
        private bool _isSlotoBattleStarted;
        private bool _reloadMessageReceived;

        public SlotoBattleBetComponent(
            IRenvatraMessagingService renvatraMessagingService,
            IEventBusPublisher eventBusPublisher,
            IEventBusSubscriber eventBusSubscriber)
        {
            _renvatraMessagingService = renvatraMessagingService;
            _eventBusPublisher = eventBusPublisher;
            _eventBusSubscriber = eventBusSubscriber;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            SubscribeForSlotoBattleUpdatedMessages();
        }

        private async void SubscribeForSlotoBattleUpdatedMessages()
        {
            // The event bus subscription is made only after the messenger subscription task
            // completes. OnDispose therefore tolerates either token still being null.
            _messengerSubscriptionTokens = await _renvatraMessagingService.Messenger.Subscribe<string>(
                SlotoBattleReloadBetsMessage, OnReloadBetsSlotoBattle);
            _eventSubscriptionToke =  _eventBusSubscriber.Subscribe<bool>( "SM.SlotoBattles", "SlotoBattlesRunningStatusChange", OnSlotoBattlesStatusChange );
        }

        private void OnSlotoBattlesStatusChange( bool isStarted )
        {
            // A false status clears the flag, so a created message arriving on its own afterwards
            // will not show the tooltip.
            _isSlotoBattleStarted = isStarted;
            TryToShowTooltip();
        }

        private Task OnReloadBetsSlotoBattle(Message<string> slotoBattleUpdateInfo)
        {
            // Only the battle-created payload arms the tooltip flag. Other payloads just trigger
            // the bets reload below.
            if( slotoBattleUpdateInfo.Payload == SlotoBattleCreatedMessage )
            {
                _reloadMessageReceived = true;
                TryToShowTooltip();
            }
            _eventBusPublisher.PublishSimple("SM.Machines:ResponseTracker", "ReloadBetsRequest");
            // No asynchronous work happens here, so an already-completed task is returned.
            return Task.FromResult(Unit.Nothing);
        }

        private void TryToShowTooltip()
        {
            if( _isSlotoBattleStarted && _reloadMessageReceived )
            {
                ShowTooltip();
            }
        }

        private void ShowTooltip()
        {
            GameEnvironment.SlotEventDispatcher.Dispatch(new TooltipTriggerEvent(
                "tooltipShowSlotoBattles", new TooltipDto()));
            // Both flags reset after the tooltip is shown. Showing it again needs a fresh true
            // status and a fresh created message.
            _isSlotoBattleStarted = false;
            _reloadMessageReceived = false;
        }

        protected override void OnDispose()
        {
            _messengerSubscriptionTokens.DisposeIfNotNull();
            _eventSubscriptionToke.DisposeIfNotNull();
        }
    }
}
