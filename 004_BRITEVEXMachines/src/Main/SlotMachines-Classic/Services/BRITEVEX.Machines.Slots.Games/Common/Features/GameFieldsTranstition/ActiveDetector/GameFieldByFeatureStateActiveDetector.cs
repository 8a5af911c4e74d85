/*
 * Answers, per game field index, whether a field was active on the spin just shown and will be
 * active on the next one, using the field list the server sends in the GAME_FIELDS feature state.
 * WillBeActive caches that list when free spins begin, and WasActive reads the cache on later free
 * spins. So WillBeActive must run on the spin that enters free spins before WasActive is asked
 * during them.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero.Json;
using Newtonsoft.Json.Linq;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.MultiEngine.Detectors.Contracts;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.GameFieldsTranstition.ActiveDetector {
    public class GameFieldByFeatureStateActiveDetector : IActivityDetector {
        private IEnumerable<int> _freeSpinsActiveGameFields;

        #region Implementation of IActivityDetector

        public bool WasActive(int gameFieldIndex, SpinResponseEx spinResponseEx) {
            if (!spinResponseEx.Spin.IsStartGame && spinResponseEx.Spin.WasFreeSpin) {
                return _freeSpinsActiveGameFields.Contains(gameFieldIndex);
            }

            return gameFieldIndex == 0;
        }

        public bool WillBeActive(int gameFieldIndex, SpinResponseEx spinResponseEx) {
            // Parses as (IsStartGame && WasFreeSpin) || NextSpinWillBeFirstFreeSpin, since &&
            // binds tighter than ||.
            if (spinResponseEx.Spin.IsStartGame && spinResponseEx.Spin.WasFreeSpin || spinResponseEx.Spin.NextSpinWillBeFirstFreeSpin) {
                _freeSpinsActiveGameFields = GetActiveGameFields(spinResponseEx);
            }

            return GetActiveGameFields(spinResponseEx).Contains(gameFieldIndex);
        }

        private IEnumerable<int> GetActiveGameFields(SpinResponseEx spinResponseEx) {
            return JsonDeserializer
                .Deserialize<JArray>(spinResponseEx.GetFeatureState("GAME_FIELDS_FEATURE").Values.First(c => c.name == "GAME_FIELDS").value)
                .Select(x => x.Value<int>());
        }

        public GameFieldByFeatureStateActiveDetector() {
        }

        #endregion
    }
}
