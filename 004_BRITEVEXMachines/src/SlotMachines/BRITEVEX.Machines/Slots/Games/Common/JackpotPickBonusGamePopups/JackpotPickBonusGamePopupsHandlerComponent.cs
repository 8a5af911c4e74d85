/*
 * Shows bonus-game popups that other parts of the game request over the event bus. Requests on the
 * "ShowPopupExternalRequest" and "RunPopupFlowExternalRequest" topics of "BRITEVEX.BonusGame" both
 * go to one handler. That handler queues a ShowPopupAction on a fixed animation channel and plays
 * it. When the channel finishes, it sets Skip on the requester's wait action so the waiting flow
 * can go on. The subscriptions are made in OnInitialize and disposed in OnDispose.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.JackpotPickBonusGamePopups
{
    using Evtero.Ext;

    using System;
    using System.Collections.Generic;
    using BRITEVEX.Machines.Slots.Components;
    using BRITEVEX.Machines.Slots.Games.Common.Commands;
    using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent;
    using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Common;
    using BRITEVEX.SlotEventDispatcher;
    using BRITEVEX.SlotEventDispatcher.EventData;
    using BRITEVEX.AnimationPlayer.Contracts;
    using BRITEVEX.Machines.Slots.Games.Common.AnimationPlayer;

    using Evtero;

    using Evtero.Scene.V3;

    using EventBus;
    using IEventBusSubscriber = global::EventBus.IEventBusSubscriber;

    public class JackpotPickBonusGamePopupsHandlerComponent : SlotComponentBase
    {
        private readonly IEventBusSubscriber _eventBusSubscriber;
        private readonly IChannelControllable _animationPlayer;

        /// <summary>
        /// Holds every subscription token from OnInitialize, so that OnDispose can release all of
        /// them together.
        /// </summary>
        private readonly List<IDisposable> _subscriptions;

        public JackpotPickBonusGamePopupsHandlerComponent(IEventBusSubscriber eventBusSubscriber, AnimationPlayerComponent animationPlayerComponent)
        {
            _eventBusSubscriber = eventBusSubscriber;
            _animationPlayer = animationPlayerComponent.AnimationPlayer;

            _subscriptions = new List<IDisposable>();
        }

        protected override void OnInitialize()
        {
            _subscriptions.Add(
                _eventBusSubscriber.Subscribe<WaitActionAndData>(
                    "BRITEVEX.BonusGame",
                    "ShowPopupExternalRequest",
                    OnBonusGamePopupRequested));

            _subscriptions.Add(
                _eventBusSubscriber.Subscribe<WaitActionAndData>(
                    "BRITEVEX.BonusGame",
                    "RunPopupFlowExternalRequest",
                    OnBonusGamePopupRequested));

            base.OnInitialize();
        }

        private void OnBonusGamePopupRequested(WaitActionAndData waitActionAndData)
        {
            // Data must be a Dictionary<string, object>, or the explicit cast throws
            // InvalidCastException. The initialize command later reads its "type" and "text_0"
            // keys.
            _animationPlayer.AddInChannel(JackpotPickBonusPopupsConstants.BonusGamePopupAnimationChannelId,
                new ShowPopupAction(
                    JackpotPickBonusPopupsConstants.ShowBonusGamePopupEvent,
                    GameEnvironment.SlotEventDispatcher,
                    new ShowPopupEventData
                    {
                        PopupData = (Dictionary<string, object>)waitActionAndData.Data
                    }));

            // Setting Skip on the wait action is what releases whoever published the request. The
            // callback runs only once the popup channel finishes.
            _animationPlayer.RegisterOnChannelFinished(
                JackpotPickBonusPopupsConstants.BonusGamePopupAnimationChannelId,
                x => waitActionAndData.WaitAction.Skip = true);

            // The channel is played only after the action is queued and the finish callback is
            // registered, so both are in place when playback starts.
            _animationPlayer.PlayChannel(JackpotPickBonusPopupsConstants.BonusGamePopupAnimationChannelId);
        }

        protected override void OnDispose()
        {
            base.OnDispose();

            _subscriptions.DisposeAll();
            // Clearing after DisposeAll leaves the list empty, so a second dispose has no tokens
            // to release again.
            _subscriptions.Clear();
        }
    }
}
