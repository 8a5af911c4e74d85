/*
 * Picks the icon ids that count for a general win by spin kind: regular spins get one fixed set,
 * free spins get either one set or, when a per-mode map is given, the set for the response's free
 * spin mode.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.WinLineCombination
{
    using System.Collections.Generic;
    using Contract;
    using Networking.Model;

    internal class AdditionalGeneralWinIconsProvider : IIconsProvider
    {
        private readonly int[] _regularIcons;
        private readonly int[] _freeSpinIcons;
        private readonly Dictionary<int, int[]> _freeSpinsIconsByMode;

        public AdditionalGeneralWinIconsProvider(int[] regularIcons, int[] freeSpinIcons, Dictionary<int, int[]> freeSpinsIconsByMode = null)
        {
            _regularIcons = regularIcons;
            _freeSpinIcons = freeSpinIcons;
            _freeSpinsIconsByMode = freeSpinsIconsByMode;
        }

        public IReadOnlyList<int> GetIconsIds(SpinResponseEx response)
        {
            if (response.Spin.WasFreeSpin)
            {
                // Without a mode map every free spin uses the single free spin set.
                if (_freeSpinsIconsByMode == null)
                {
                    return _freeSpinIcons;
                }

                if (_freeSpinsIconsByMode.ContainsKey(response.FreeSpinModeId))
                {
                    return _freeSpinsIconsByMode[response.FreeSpinModeId];
                }
                // A mode missing from the map gives an empty list rather than falling back to the
                // single free spin set.
                return System.Array.Empty<int>();
            }

            return _regularIcons;
        }
    }
}
