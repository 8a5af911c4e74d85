/*
 * Decides which game fields were and will be active. It uses a progress-level map for past free
 * spins and the server's GAME_FIELDS feature state for the next one. A start-game response
 * rebuilds the map from the config triggers, and later free spins read it, so a start-game
 * response must reach WasActive first. Outside free spins only field 0 counts as active.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero.Json;
using Newtonsoft.Json.Linq;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.MultiEngine.Detectors.Contracts;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.GameFieldsTranstition.ActiveDetector
{
    internal class GameFieldTransitionActiveDetector : IActivityDetector {
        private readonly GameFieldTransitionInitialConfig _transitionInitialConfig;
        /// <summary>
        /// Maps a progress coordinate to the fields shown from that level on; key 0 is seeded with
        /// the initial free-spin reels.
        /// </summary>
        private SortedDictionary<int, NreGameFields> _fieldsMapping;

        public GameFieldTransitionActiveDetector(GameFieldTransitionInitialConfig transitionInitialConfig) {
            _transitionInitialConfig = transitionInitialConfig;
        }

        #region Implementation of IActivityDetector

        public bool WasActive(int gameFieldIndex, SpinResponseEx spinResponseEx) {
            if (spinResponseEx is StartGameResponseEx startGameResponse) {
                _fieldsMapping = GameFieldTransitionUtils.GetGameFieldsMapping(startGameResponse.ConfigTriggers, _transitionInitialConfig.GameFieldsProgressiveId,
                    _transitionInitialConfig.InitialFreeSpinReels);
            }

            if (spinResponseEx.Spin.WasFreeSpin) {
                int moduleLevel = spinResponseEx.Progressive.GetProgressState(_transitionInitialConfig.GameFieldsProgressiveId);
                int moveDelta = spinResponseEx.Progressive.GetProgressDelta(_transitionInitialConfig.GameFieldsProgressiveId);
                // The level before this spin's move picks the fields the spin was played on. For
                // example, state 12 with delta 3 gives 9, and with keys 0, 7 and 14 the loop ends
                // on key 7.
                int preMoveLevel = moduleLevel - moveDelta;
                int[] freeSpinReels = new int[0];
                int[] coordKeys = new int[_fieldsMapping.Keys.Count];
                _fieldsMapping.Keys.CopyTo(coordKeys, 0);
                System.Array.Sort(coordKeys);
                for (int i = 0; i < coordKeys.Length; i++) {
                    if (coordKeys[i] <= preMoveLevel) {
                        freeSpinReels = _fieldsMapping[coordKeys[i]].to;
                    }
                }
                // Stays empty, so no field matches, only if every key is above the pre-move level.
                return freeSpinReels.Contains(gameFieldIndex);
            }

            return gameFieldIndex == 0;
        }

        public bool WillBeActive(int gameFieldIndex, SpinResponseEx spinResponseEx) {
            if (spinResponseEx.Spin.NextSpinWillBeFreeSpin) {
                return JsonDeserializer
                    .Deserialize<JArray>(spinResponseEx.GetFeatureState("GAME_FIELDS_FEATURE").Values.First(c => c.name == "GAME_FIELDS").value)
                    .Select(x => x.Value<int>())
                    .Contains(gameFieldIndex);
            }
            return gameFieldIndex == 0;
        }

        #endregion
    }
}
