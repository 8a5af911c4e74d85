/*
 * Runs queued bonus games one after another as a feature. Run marks the feature Ran and takes the
 * next entry from the bonus game storage, then publishes a clone of it as StartBonusGame; an empty
 * storage sets the status back to Idle. Events from the bonus game service are matched against the
 * current entry. A start event supplies the guid assigned by the service. An end event applies
 * every registered reward, reports the mini game finished by guid and starts the next entry. A
 * no-start event moves on to the next entry, and an unavailable event sets Idle and opens the
 * arena. Subscriptions last from OnInitialize to OnDispose.
 */
using EventBus;
using Evtero.Ext;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Infra.Sound;
using BRITEVEX.Machines.Slots.Games.Common.FeatureManager;
using BRITEVEX.Machines.Slots.Games.Common.FeatureManager.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.FeatureManager.Type;
using System;
using System.Collections.Generic;

using Evtero;
using BRITEVEX.Machines.Slots.Components.BonusGame.Contracts;
using BonusGameData = BonusGame.Api.Model.Dto.BonusGameData;

namespace BRITEVEX.Machines.Slots.Components.BonusGame
{
    public class BonusGameManagerComponent : SlotComponentBase, IFeature
    {
        private readonly List<IDisposable> _eventSubscriptions;
        private readonly IBonusGameStorage _bonusGameStorage;
        private readonly IEventBusService _eventBusService;
        private readonly IEnumerable<IBonusGameReward> _bonusGameRewards;
        /// <summary>
        /// Holds the entry most recently taken from storage, and it stays set after the queue
        /// empties. Every handler dereferences it, so Run must have dequeued an entry before any
        /// service event arrives.
        /// </summary>
        private BonusGameData _currentBonusGameData;

        #region IFeauture
        public FeatureIdentifier Identifier { get; }
        public FeatureStatus Status { get; }
        #endregion

        public BonusGameManagerComponent(
            IBonusGameStorage bonusGameStorage, 
            IEventBusService eventBusService, 
            IEnumerable<IBonusGameReward> bonusGameRewards )
         {   
            _eventBusService = eventBusService;
            _bonusGameStorage = bonusGameStorage;
            _bonusGameRewards = bonusGameRewards;
            _eventSubscriptions = new List<IDisposable>();
            Identifier = new FeatureIdentifier("BonusGameFeature", 0);
            Status = new FeatureStatus();
        }

        public void TrySkip()
        {
        }

        public void OnSpinResponse(SpinResponseEx spinResponse)
        {
        }

        public void Run()
        {
            // Ran is set before StartBonusGame, which resets the state to Idle at once when no
            // bonus games are queued.
            Status.State = FeatureState.Ran;
            StartBonusGame();
        }
        
        protected override void OnInitialize()
        {
            base.OnInitialize();

            _eventSubscriptions.Add(_eventBusService.Subscribe<BonusGameData>("SM.BonusGame", "BonusGameEnded", OnBonusGameFinished));
            _eventSubscriptions.Add(_eventBusService.Subscribe<BonusGameData>("SM.BonusGame", "BonusGameStarted", OnBonusGameStarted));
            _eventSubscriptions.Add(_eventBusService.Subscribe<BonusGameData>("SM.BonusGame", "NoBonusGameStarted", OnNoBonusGameStarted));
            _eventSubscriptions.Add(_eventBusService.Subscribe<BonusGameData>("SM.BonusGame", "BonusGameServiceUnavailable", OnBonusGameServiceUnavailable));
        }

        protected override void OnDispose()
        {
            _eventSubscriptions.DisposeAll();
            _eventSubscriptions.Clear();
            base.OnDispose();
        }

        private void StartBonusGame()
        {
            if (_bonusGameStorage.HasBonusGames)
            {
                _currentBonusGameData = _bonusGameStorage.DequeueBonusGameData();
                // The clone is published, while _currentBonusGameData keeps the dequeued instance
                // for comparing later service events.
                _eventBusService.Publish("SM.BonusGame", "StartBonusGame", _currentBonusGameData.Clone());
            }
            else
            {
                Status.State = FeatureState.Idle;
            }
        }

        private void OnBonusGameFinished(BonusGameData bonusGameData)
        {
            // Only an end event equal to the current entry pays rewards; each reward checks on its
            // own whether it applies. Starting the next entry afterwards chains the queued games
            // until storage is empty.
            if (_currentBonusGameData.Equals(bonusGameData))
            {
                foreach (var bonusGameReward in _bonusGameRewards)
                {
                    bonusGameReward.DoReward(_currentBonusGameData);
                }
                _eventBusService.Publish("SM.MiniGameService", "ModuleMiniGameFinished", _currentBonusGameData.Guid);
                StartBonusGame();
            }
        }

        private void OnBonusGameStarted(BonusGameData bonusGameData)
        {
            // The service reports the guid it assigned. If the current entry matches on type and
            // launch mode and has no guid yet, it is replaced by a copy carrying that guid, so
            // later Equals checks compare against the updated entry. An entry that already has a
            // guid is left unchanged.
            if (_currentBonusGameData.Type == bonusGameData.Type && 
                _currentBonusGameData.LaunchMode == bonusGameData.LaunchMode && 
                string.IsNullOrEmpty(_currentBonusGameData.Guid))
            {
                _currentBonusGameData = new BonusGameData(
                    bonusGameData.Guid,
                    _currentBonusGameData.SkinId,
                    _currentBonusGameData.Type,
                    _currentBonusGameData.LaunchMode);
            }
        }

        private void OnNoBonusGameStarted(BonusGameData bonusGameData)
        {
            // A matching no-start advances to the next queued entry without paying rewards or
            // sending the finished report.
            if(_currentBonusGameData.Equals(bonusGameData))
            {
                StartBonusGame();
            }
        }

        private void OnBonusGameServiceUnavailable(BonusGameData bonusGameData)
        {
            if (_currentBonusGameData.Equals(bonusGameData))
            {
                Status.State = FeatureState.Idle;
                GameEnvironment.SlotEventDispatcher.Bubble(BRITEVEX.EventBusExtensions.Events.OpenArenaEvent.Default);
            }
        }
    }
}
