/*
 * Builds the store setup payload from a configuration dictionary and relays store messages over
 * the event bus. InitData must run before OnInitialize, because OnInitialize parses the stored
 * dictionary into the payload. Each config value is looked up under a key prefixed by the game
 * type first, then under the plain key. The parsed payload is published whenever the state machine
 * leaves init for idle or for free-spin recovery. A pet book open request is forwarded as a
 * show-store message.
 */
using System;
using System.Collections.Generic;
using EventBus;
using EventBus.Extensions;
using EventBus.Serializable;
using Evtero.Ext;
using BRITEVEX.Games.API.Games;
using BRITEVEX.Games.API.Model;
using BRITEVEX.Machines.Slots.Components.Calendar.ModulesReferences.Dto;

namespace BRITEVEX.Machines.Slots.Components.PetStore
{
    public class PetStoreComponent : SlotComponentBase
    {
        /// <summary>
        /// Subscriptions made in OnInitialize; OnDispose disposes and clears them.
        /// </summary>
        private readonly List<IDisposable> _subscribes = new List<IDisposable>();
        private readonly IEventBusService _eventBusService;
        private readonly IGamesRepository _gameRepository;

        /// <summary>
        /// Raw dictionary from InitData, read once by ParseConfig during OnInitialize.
        /// </summary>
        private Dictionary<string, object> _config;

        /// <summary>
        /// Parsed once and republished unchanged on every init transition.
        /// </summary>
        private InGameStoreInitDto _inGameStoreInitDto;

        public PetStoreComponent(IEventBusService eventBusService, IGamesProvider gameProvider)
        {
            _eventBusService = eventBusService;
            _gameRepository = gameProvider.GamesRepository;
        }

        public override void InitData(Dictionary<string, object> data)
        {
            _config = data;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // A key missing under both its prefixed and plain form throws here, during
            // initialization.
            _inGameStoreInitDto = ParseConfig(_config);
            // Both exits from init publish the same payload, so the store gets its id and asset
            // tag on a normal start and on a free-spin resume alike.
            StateMachine.InitToIdle.Triggered += OnInitTriggered;
            StateMachine.InitToFreeSpinRecovery.Triggered += OnInitTriggered;
            _subscribes.Add(_eventBusService
                .SubscribeSimple("BRITEVEX.PetBook", "BRITEVEX.OpenPetStore",
                    () => OpenPetStore()));
        }

        protected override void OnDispose()
        {
            StateMachine.InitToIdle.Triggered -= OnInitTriggered;
            StateMachine.InitToFreeSpinRecovery.Triggered -= OnInitTriggered;
            _subscribes.DisposeAll();
            _subscribes.Clear();
            base.OnDispose();
        }

        private void OpenPetStore()
        {
            _eventBusService
                .PublishSimple("BRITEVEX.InGameStoreTopic", "BRITEVEX.ShowInGameStore");
        }

        private void OnInitTriggered(Evtero.Events.Event e)
        {
            _eventBusService.SerializeAndPublish("BRITEVEX.InGameStoreTopic",
                "BRITEVEX.InitInGameStore", _inGameStoreInitDto);
        }

        private InGameStoreInitDto ParseConfig(Dictionary<string, object> data)
        {
            var gameModel = _gameRepository.GetById(GameId);
            var gameTypePrefix = GetGameTypePrefix(gameModel);
            var petStoreResourceTag =
                Convert.ToString(GetData(data, "petStoreResourceTag", gameTypePrefix));
            var petStoreId = Convert.ToString(GetData(data, "petStoreId", gameTypePrefix));

            return new InGameStoreInitDto {AssetsTag = petStoreResourceTag, StoreId = petStoreId};
        }

        /// <summary>
        /// Adventure rooms are checked first, so a model flagged as both gets "slotoQuest_". A
        /// model with neither flag gets an empty prefix.
        /// </summary>
        private string GetGameTypePrefix(GameModel gameModel)
        {
            string gameTypePrefix = string.Empty;
            if (gameModel.IsAdventureRoom)
            {
                gameTypePrefix = "slotoQuest_";
            }
            else if (gameModel.IsSlotoClub)
            {
                gameTypePrefix = "slotoClub_";
            }

            return gameTypePrefix;
        }

        private object GetData(Dictionary<string, object> data, string key, string prefix)
        {
            string prefixedKey = prefix + key;
            // Example: with prefix "slotoClub_", "slotoClub_petStoreId" is used if present,
            // otherwise "petStoreId". With an empty prefix both names are the same key. If neither
            // exists, the dictionary indexer throws KeyNotFoundException.
            string fetchedKey = data.ContainsKey(prefixedKey) ? prefixedKey : key;
            return data[fetchedKey];
        }
    }
}
