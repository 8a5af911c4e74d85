/*
 * Keeps a static list of reel layouts shared by every caller, each a list of int arrays with a
 * SpinCheat type and a name. ActiveIndex picks the layout that Values, CheatType, ChangeValue and
 * Update act on. Values copies only the outer list, so its arrays are the stored ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Shared.API.Model.Game;

namespace BRITEVEX.Machines.Slots.Components.CustomCheat
{
    internal static class CustomCheatConfig
    {
        private static readonly List<Tuple<List<int[]>, SpinCheat, string>> _allConfigs = new List<Tuple<List<int[]>, SpinCheat, string >>(); 

        public static int ActiveIndex { get; private set; }
        private static List<int[]> _currentConfig { get { return _allConfigs[ActiveIndex].Item1; } }

        public static List<Tuple<List<int[]>, SpinCheat, string>> AllConfigs { get { return _allConfigs; } }

        public static SpinCheat CheatType { get { return _allConfigs[ActiveIndex].Item2; } }

        /// <summary>
        /// Walks a snapshot, because removing from _allConfigs while enumerating it would throw.
        /// Only entries whose cheat is not None are removed, and ActiveIndex falls back to 0 if any
        /// was removed.
        /// </summary>
        public static void RemoveSpecificConfigsForSlot()
        {
            var allConfigsCopy = _allConfigs.ToArray();
            foreach (var arrayConfig in allConfigsCopy.Where(arrayConfig => arrayConfig.Item2 != SpinCheat.None))
            {
                _allConfigs.Remove(arrayConfig);
                ActiveIndex = 0;
            }
        }

        public static void SetActiveConfig(int index)
        {
            ActiveIndex = index;
        }

        public static int[][] Values { get { return _currentConfig.ToArray(); } }

        /// <summary>
        /// The list is indexed by the third argument and each array by the second.
        /// </summary>
        public static void ChangeValue(int value, int row, int column)
        {
            _currentConfig[column][row] = value;
        }
        
        public static void AddConfig(List<int[]> config, SpinCheat cheat = SpinCheat.None, string name = "")
        {
            _allConfigs.Add(new Tuple<List<int[]>, SpinCheat, string>(config, cheat, name));
        }

        public static void RemoveConfig(int index)
        {
            var tuple = _allConfigs[index];
            _allConfigs.Remove(tuple);
        }

        /// <summary>
        /// Pads the active layout with rows of five zeros, or drops rows from its end, until it has
        /// slotRows entries. With 3 rows wanted and 5 stored, the last two rows go.
        /// </summary>
        public static void Update(int slotRows)
        {
            if (_currentConfig.Count < slotRows)
            {
                while (_currentConfig.Count < slotRows)
                {
                    _currentConfig.Add(new[] {0, 0, 0, 0, 0});
                }
            }
            else if (_currentConfig.Count > slotRows)
            {
                while (_currentConfig.Count > slotRows)
                {
                    _currentConfig.Remove(_currentConfig.Last());
                }
            }
        }
    }
}
