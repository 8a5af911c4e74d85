/*
 * Decides for each game field whether it was active on the spin just played or will be on the next
 * one, based on how many free spins have been played. Outside free spins only the regular engine
 * index is active. During free spins the zero-based spin count is looked up in the mapping, and
 * counts missing from it fall back to the default game field.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.MultiEngine.Detectors.Contracts;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine.Detectors
{
    internal class ActivityDetectorByFreeSpinCount : IActivityDetector
    {
        private readonly IDictionary<int, int[]> _freeSpinModeMapping;
        private readonly int _regularEngineIndex;
        private readonly int _defaultGameField;


        /// <summary>
        /// Detects which engines will be active based on the fs spin count
        /// </summary>
        /// <param name="freeSpinModeMapping">mapping -> key: spin count, value: game field indices</param>
        /// <param name="regularEngineIndex">regular engine index</param>
        public ActivityDetectorByFreeSpinCount(IDictionary<int, int[]> freeSpinModeMapping, int regularEngineIndex, int defaultGameField)
        {
            _freeSpinModeMapping = freeSpinModeMapping;
            _regularEngineIndex = regularEngineIndex;
            _defaultGameField = defaultGameField;
        }

        public bool WasActive(int gameFieldIndex, SpinResponseEx spinResponseEx)
        {
            if (spinResponseEx.Spin.WasFreeSpin)
            {
                // Zero-based index of the spin just played. For example, TotalFreeSpins 10 and
                // FreeSpinsLeft 7 give 10 - 7 - 1 = 2.
                var spinCount = spinResponseEx.TotalFreeSpins - spinResponseEx.Spin.FreeSpinsLeft - 1;
                return IsGameFieldActiveForFreeSpinsCount(gameFieldIndex, spinCount);
            }
            else
            {
                return gameFieldIndex == _regularEngineIndex;
            }
        }

        public bool WillBeActive(int gameFieldIndex, SpinResponseEx spinResponseEx)
        {
            if (spinResponseEx.Spin.NextSpinWillBeFreeSpin)
            {
                // There is no -1 because this is the index of the coming spin. For example, 10
                // total and 7 left give 3.
                var spinCount = spinResponseEx.TotalFreeSpins - spinResponseEx.Spin.FreeSpinsLeft;
                return IsGameFieldActiveForFreeSpinsCount(gameFieldIndex, spinCount);
            }
            else
            {
                return gameFieldIndex == _regularEngineIndex;
            }
        }

        private bool IsGameFieldActiveForFreeSpinsCount(int gameFieldIndex, int spinsCount)
        {
            // A count missing from the mapping activates only _defaultGameField. A count present
            // in it activates exactly the listed indices, so an empty array activates none.
            if (!_freeSpinModeMapping.Keys.Contains(spinsCount))
            {
                return gameFieldIndex == _defaultGameField;
            }
            else
            {
                return _freeSpinModeMapping[spinsCount].Contains(gameFieldIndex);
            }
        }
    }
}
