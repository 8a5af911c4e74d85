/*
 * Connects slot activity events with the bonus game service over the event bus. A try-launch
 * request publishes StartBonusGame in free spins launch mode with an empty guid, the skin id, and
 * a type made of BonusGameType plus a room prefix. When a bonus game ends or none is started, it
 * reports BonusGameFinished back to slot activities. When the service is unavailable for a request
 * with that same type and mode, it sends the player back to the lobby. Subscriptions are added in
 * OnInitialize and disposed in OnDispose.
 */
using System;
using System.Collections.Generic;
using EventBus;
using Evtero.Ext;
using BRITEVEX.Games.API.Games;
using BRITEVEX.Machines.Events;
using BRITEVEX.Machines.Slots.Components.BonusGame.Utils;
using BRITEVEX.Machines.Slots.Games.Common.Commands;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Events.SlotStateHandlers;

using BonusGameData = BonusGame.Api.Model.Dto.BonusGameData;
using BonusLaunchModes = BonusGame.Api.Model.Dto.BonusLaunchModes;

namespace BRITEVEX.Machines.Slots.Components.BonusGame
{
    public class BonusGameArtEngineComponent : SlotComponentBase
    {
        public int SkinId;
        public string BonusGameType;

        private readonly IEventBusService _eventBusService;
        private readonly List<IDisposable> _subscriptions;
        private readonly IGamesRepository _gameRepository;

        public BonusGameArtEngineComponent(IEventBusService eventBusService, IGamesProvider gameProvider)
        {
            _eventBusService = eventBusService;
            _subscriptions = new List<IDisposable>();
            _gameRepository = gameProvider.GamesRepository;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            
            _subscriptions.Add(_eventBusService.Subscribe<bool>("SM.Machines:SlotActivities", "MachinesEventBusConstants.TryLaunchBonusGame", OnTryLaunchBonusGame));
            _subscriptions.Add(_eventBusService.Subscribe<BonusGameData>("SM.BonusGame", "BonusGameEnded", OnBonusGameFinished));
            _subscriptions.Add(_eventBusService.Subscribe<BonusGameData>("SM.BonusGame", "NoBonusGameStarted", OnBonusGameFinished));
            _subscriptions.Add(_eventBusService.Subscribe<BonusGameData>("SM.BonusGame", "BonusGameServiceUnavailable", OnBonusUnavailable));
            // This overwrites any skinId that InitData stored before initialization; a later
            // InitData call can still replace it.
            SkinId = GameId;
        }

        private void OnTryLaunchBonusGame(bool obj)
        {
            // BonusGameType "Wheel" in an adventure room gives the type "WheelSlotoQuest".
            // OnBonusUnavailable rebuilds the same string to recognise replies to this request.
            string prefix = BonusGameType + BonusGameSlotUtil.GetPrefix(_gameRepository.GetById(GameId));
            BonusGameData gameData = new BonusGameData(
                string.Empty,SkinId, prefix, BonusLaunchModes.FreespinsGame);
            _eventBusService.Publish("SM.BonusGame", "StartBonusGame", gameData);
        }
      

       private void OnBonusGameFinished(BonusGameData obj)
        {
            _eventBusService.Publish("SM.Machines:SlotActivities", "MachinesEventBusConstants.BonusGameFinished", true);
        }

       private void OnBonusUnavailable(BonusGameData bonusGameData)
       {
            // Reports for another launch mode or another type are ignored, so only an
            // unavailability matching this component's own launch request leads back to the lobby.
            if (bonusGameData.LaunchMode != BonusLaunchModes.FreespinsGame ||
                bonusGameData.Type != BonusGameType + BonusGameSlotUtil.GetPrefix(_gameRepository.GetById(GameId)))
            {
                return;
            }

            new BackToLobbyCommand(GameEnvironment.SlotEventDispatcher, BRITEVEX.Contracts.Arena.ArenaDestination.UiStates).Execute();
       }

        protected override void OnDispose()
        {
            RemoveSubscriptions();
            base.OnDispose();
        }

        private void RemoveSubscriptions()
        {
            // The list is cleared after disposing, so a second dispose finds no tokens to dispose
            // again.
            _subscriptions.DisposeAll();
            _subscriptions.Clear();
        }

        public override void InitData(Dictionary<string, object> data)
        {
             // Each key is optional, and a missing key leaves the current value. Convert.ToInt32
             // turns a null value into 0 and throws on text that is not a number.
             if (data.ContainsKey("skinId")) SkinId= Convert.ToInt32(data["skinId"]);
             if (data.ContainsKey("bonusGameType")) BonusGameType = Convert.ToString(data["bonusGameType"]);
        }
    }
}
