/*
 * Keeps one dictionary of named values exposed through the Updated message, and writes spin,
 * start-game, bonus and mini-game responses into it as JSON objects under fixed keys. OnInitialize
 * must run first: it stores the start-game response as INITIAL and subscribes to slot-init events
 * that add reel position data. SetGameEnvironment must also precede Build. Each Build rotates
 * CURRENT into PREVIOUS and refreshes the derived flags, while Save and Delete let other code edit
 * the same dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Exec;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Contract;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;
using EventBus;
using JsonParser.Implementation;
using Linq.Extras;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Dto;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Events;
using BRITEVEX.Machines.SlotEngine.FeatureEngine.Contract;
using XLog;

namespace BRITEVEX.Machines.SlotEngine.Builders
{
    /// <summary>
    /// Класс, предназначенный для предобработки и предоставления данных для формирования artscript
    /// </summary>
    public class DataBuilder : IDataBuilder, IArtBuilder, IDisposable
    {
        /// <summary>
        /// Backing store passed to Updated; every write in this class goes here.
        /// </summary>
        private readonly Dictionary<string, object> _updated = new Dictionary<string, object>();
        public Message Updated { get; }
        public ArtEngineContext Context;
        /// <summary>
        /// True once the first Build has stored a spin response.
        /// </summary>
        public bool HasCurrent => _updated.ContainsKey("CURRENT");
        private GameEnvironment _gameEnvironment;
        private PositionOnReelsEngineDto _position;
        private IEventBusService _eventBus;
        private IDisposable _disposable;

        public DataBuilder(IEventBusService eventBus)
        {
            Updated = new Message(_updated);
            Context = new ArtEngineContext();
            _eventBus = eventBus;
        }

        public IDataMessage Build(SpinResponseEx spinResponse, SpinResponseEx prevResponse, IDataMessage resp)
        {
            // isFreeSpins also holds for a spin that was a free spin, while FreeSpinsCount is a
            // bool that is true only while the FreeSpins list is non-empty.
            _updated["isFreeSpins"]     = spinResponse.FreeSpins.Count > 0 || spinResponse.Spin.WasFreeSpin;
            _updated["FreeSpinsCount"]  = spinResponse.FreeSpins.Count > 0;
            // Throws if SetGameEnvironment has not been called.
            _updated["isAutospins"]     = _gameEnvironment.SlotState.IsAutospins;
            _updated["dimNumbers"]      = GetRandomNumbersForMinigame();
            // PREVIOUS must be set before CURRENT is overwritten: the first Build copies INITIAL
            // and later builds copy the prior CURRENT. With neither key present, the indexer
            // throws KeyNotFoundException.
            _updated["PREVIOUS"] = _updated.ContainsKey("CURRENT") ? _updated["CURRENT"] : _updated["INITIAL"];
            _updated["CURRENT"] = JsonObject.FromObject(spinResponse);
            return Updated;
        }

        /// <summary>
        /// The full Build does not read the previous response or the message, so passing nulls
        /// changes nothing.
        /// </summary>
        public IDataMessage Build(SpinResponseEx spinResponse)
        {
            return Build(spinResponse, null, null);
        }

        /// <summary>
        /// Reads Choose from the last MINIGAME_CLICK response and falls back to 0 if the lookup
        /// throws.
        /// </summary>
        private List<int> GetRandomNumbersForMinigame()
        {
            object choose;
            try
            {
                choose = "{MINIGAME_CLICK.Choose}".ModifyName(Updated);
            }
            catch { choose = 0; }
            // The list starts as 0,1,2,3,4,1,4, and RemoveAt drops the element at index choose,
            // not the value. Choose 2 leaves 0,1,3,4,1,4 before shuffling; 5 or 6 removes the
            // trailing 1 or 4, and 7 or more throws.
            var list = new List<int>(Enumerable.Range(0, 5)){1, 4};
            list.RemoveAt(Convert.ToInt32(choose));
            list.Shuffle();
            return list;
        }

        /// <summary>
        /// Overwrites any existing value under the key.
        /// </summary>
        public void Save(string key, object value) => _updated[key] = value;

        public void SetGameEnvironment(GameEnvironment gameEnvironment)
        {
            _gameEnvironment = gameEnvironment;
        }

        public bool Delete(string key) => _updated.Remove(key);

        /// <summary>
        /// Must run before the first Build, which falls back to INITIAL for PREVIOUS.
        /// </summary>
        public void OnInitialize(StartGameResponseEx startGameResponse)
        {
            _updated["INITIAL"] = JsonObject.FromObject(startGameResponse);
            _disposable = _eventBus.Subscribe<FeatureDtoEvent>("ConfigEvents", "SlotInitEvent", SlotInitData);
        }

        /// <summary>
        /// Ignores events whose payload is not a SlotStateInitEvent; it stores the engine position
        /// dto for index 0 next to the full dto.
        /// </summary>
        private void SlotInitData(FeatureDtoEvent eventData)
        {
            if (eventData.SimpleEventData is SlotStateInitEvent tmp)
            {
                _updated["PositionOnReelsEngineDto"] = tmp.PositionOnReelsDto.GetPositionOnReelsEngineDto(0);
                _updated["PositionOnReelsDto"] = tmp.PositionOnReelsDto;
            }
        }

        public void UpdateBonusResponse(object response)
        {
            _updated["BONUS"] = JsonObject.FromObject(response);
        }

        public void MinigameClickResponse(object response)
        {
            // GetRandomNumbersForMinigame reads Choose from this entry.
            _updated["MINIGAME_CLICK"] = JsonObject.FromObject(response);
        }
        public void UpdateMinigameResponse(SpinResponseEx response)
        {
            _updated["MINIGAME_UPDATE"] = JsonObject.FromObject(response);
        }

        public void Dispose()
        {
            _disposable?.Dispose();
        }
    }
}
