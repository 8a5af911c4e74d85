/*
 * Keeps a first-in, first-out queue of bonus games fed by detector events. The constructor
 * subscribes to BonusGameDetected on every detector, and OnDispose unsubscribes them. Each
 * detection is enqueued, and detections that carry a guid are also announced to the mini game
 * service as HasModuleMiniGame. Consumers check HasBonusGames before calling DequeueBonusGameData.
 */
using EventBus;
using BRITEVEX.Machines.Slots.Components.BonusGame.Rewards;
using System;
using System.Collections.Generic;

using BonusGameData = BonusGame.Api.Model.Dto.BonusGameData;

namespace BRITEVEX.Machines.Slots.Components.BonusGame
{
    public class BonusGameStorageComponent : SlotComponentBase, Contracts.IBonusGameStorage
    {
        private readonly IEventBusPublisher _publisher;
        private readonly IEnumerable<Contracts.IBonusGameDetector> _bonusGameDetectors;
        private readonly Queue<BonusGameData> _bonusGames = new Queue<BonusGameData>();

        public BonusGameStorageComponent(IEnumerable<Contracts.IBonusGameDetector> bonusGameDetectors, IEventBusPublisher publisher)
        {
            _publisher = publisher;
            _bonusGameDetectors = bonusGameDetectors;
            
            foreach(var bonusGameDetector in _bonusGameDetectors)
            {
                bonusGameDetector.BonusGameDetected += BonusGameDetectorOnBonusGameDetected;
            }
        }

        public bool HasBonusGames => _bonusGames.Count > 0;
        public BonusGameData DequeueBonusGameData()
        {
            // Queue.Dequeue throws InvalidOperationException on an empty queue, so callers check
            // HasBonusGames first, as the manager component does.
            return _bonusGames.Dequeue();
        }

        protected override void OnDispose()
        {
            foreach (var bonusGameDetector in _bonusGameDetectors)
            {
                bonusGameDetector.BonusGameDetected -= BonusGameDetectorOnBonusGameDetected;
            }
            base.OnDispose();
        }

        private void BonusGameDetectorOnBonusGameDetected(BonusGameData bonusGameData)
        {
            _bonusGames.Enqueue(bonusGameData);
            // Entries without a guid are still queued but are not announced, and a repeated
            // detection is queued again.
            if (!string.IsNullOrEmpty(bonusGameData.Guid))
            {
               _publisher.Publish("SM.MiniGameService", 
                                  "HasModuleMiniGame",
                                  bonusGameData.Guid);
            }
        }
    }
}
