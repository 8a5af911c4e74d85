/*
 * Holds icon-index limits and maps raw icon values to ScatterIcons states, which the game uses to
 * adjust secret and scatter icons.
 */
using System.Collections.Generic;
using System.Linq;

namespace BRITEVEX.Machines.Slots.Games.Game320
{
    internal class MagicTrixieConstants
    {
        public const int LastOrdinaryIconIndex = 16;

        /// <summary>
        /// Equals 15, so a shifted value above 16 starts at 2. For example, 20 becomes 5.
        /// </summary>
        public const int OffsetOrdinarySecretIcons = LastOrdinaryIconIndex - 1;

        public const int SecretIconIndex = 13;
        public const int StickyWildUI = 32;

        private static readonly List<ScatterIcons> _scatters;

        static MagicTrixieConstants()
        {
            _scatters = new List<ScatterIcons>();
            _scatters.Add(ScatterIcons.StickyWild);
            _scatters.Add(ScatterIcons.Ordinary);
            _scatters.Add(ScatterIcons.FreeSpinStickyWild);
            _scatters.Add(ScatterIcons.FreeSpinOrdinary);
            _scatters.Add(ScatterIcons.SecretStickyWild);
            _scatters.Add(ScatterIcons.SecretOrdinary);
            _scatters.Add(ScatterIcons.SecretFreeSpinsStickyWild);
            _scatters.Add(ScatterIcons.SecretFreeSpinsOrdinary);
        }

        /// <summary>
        /// Searches the eight listed states in order by integer value. It returns ScatterIcons.None
        /// when nothing matches, since None is not in the list.
        /// </summary>
        public static ScatterIcons GetScatterState(int index)
        {
            foreach (var scatter in _scatters.Where(scatter => (int)scatter == index))
                return scatter;
            return ScatterIcons.None;
        }
    }
}
