/*
 * Relays postponed bonus-game starts from the event bus as BonusGameDetected notifications.
 * OnInitialize subscribes to the "PostponedStartBonusGame" message on the "SM.BonusGame" channel,
 * each payload is forwarded unchanged, and OnDispose releases the subscription.
 */
using EventBus;
using Evtero.Ext;
using BonusGame.Api.Model.Dto;
using System;
using BRITEVEX.Machines.Slots.Components.BonusGame.Contracts;

namespace BRITEVEX.Machines.Slots.Components.BonusGame.Detectors
{
    public class BonusGamePostponedDetectorComponent : SlotComponentBase, IBonusGameDetector
    {
        private readonly IEventBusSubscriber _eventBusSubscriber;

        private IDisposable _subscriptionToken;

        public event Action<BonusGameData> BonusGameDetected = a => { };

        public BonusGamePostponedDetectorComponent(IEventBusSubscriber eventBusSubscriber)
        {
            _eventBusSubscriber = eventBusSubscriber;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _subscriptionToken = _eventBusSubscriber.Subscribe<BonusGameData>("SM.BonusGame", "PostponedStartBonusGame",
                OnPostponedStartBonusGame);
        }

        protected override void OnDispose()
        {
            // The token is still null if OnInitialize never ran, so the dispose call has to
            // tolerate null.
            _subscriptionToken.DisposeIfNotNull();

            base.OnDispose();
        }

        private void OnPostponedStartBonusGame(BonusGameData bonusGameTypeData)
        {
            BonusGameDetected.Invoke(bonusGameTypeData);
        }
    }
}
