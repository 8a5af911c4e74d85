/*
 * Decides for each game field whether it was or will be active, keyed on a free-spin mode id taken
 * from the response rather than a spin count. Outside free spins only the regular engine index is
 * active. During free spins the mode id selects the active indices from the mapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.MultiEngine.Detectors.Contracts;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine.Detectors
{
    internal class ActivityDetectorByFreeSpinModeId : IActivityDetector
    {
        /// <summary>
        /// Public and assignable: it reads FreeSpinModeId by default, but callers can supply
        /// another way to derive the lookup key from the response.
        /// </summary>
        public Func<SpinResponseEx, int> FreeSpinModeConverter = GetFreeSpinMode;
        private readonly IDictionary<int, int[]> _freeSpinModeMapping;
        private readonly int _regularEngineIndex;
        
        /// <summary>
        /// Detects which engines will be active based on the FreeSpinModeId
        /// </summary>
        /// <param name="freeSpinModeMapping">mapping -> key: free spin mode id, value: game field indices</param>
        /// <param name="regularEngineIndex">regular engine index</param>
        public ActivityDetectorByFreeSpinModeId(IDictionary<int, int[]> freeSpinModeMapping, int regularEngineIndex)
        {
            _freeSpinModeMapping = freeSpinModeMapping;
            _regularEngineIndex = regularEngineIndex;
        }

        private static int GetFreeSpinMode(SpinResponseEx response)
        {
            return response.FreeSpinModeId;
        }

        public bool WasActive(int gameFieldIndex, SpinResponseEx spinResponseEx)
        {
            if (spinResponseEx.Spin.WasFreeSpin)
            {
                return GameFieldIsActive(gameFieldIndex, spinResponseEx);
            }

            return gameFieldIndex == _regularEngineIndex;
        }

        public bool WillBeActive(int gameFieldIndex, SpinResponseEx spinResponseEx)
        {
            if (spinResponseEx.Spin.NextSpinWillBeFreeSpin)
            {
                return GameFieldIsActive(gameFieldIndex, spinResponseEx);
            }

            return gameFieldIndex == _regularEngineIndex;
        }
        
        private bool GameFieldIsActive(int gameFieldIndex, SpinResponseEx response)
        {
            var freeSpinMode = FreeSpinModeConverter(response);
            
            // A mode id absent from the mapping makes every field inactive; there is no default
            // field. WasActive and WillBeActive both use the mode id of the same response.
            return _freeSpinModeMapping.ContainsKey(freeSpinMode) && _freeSpinModeMapping[freeSpinMode].Contains(gameFieldIndex);
        }
    }
}
