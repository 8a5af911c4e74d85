/*
 * Splits the long icons into wild and non-wild lists. Before a reel's win tapes reach the base
 * enumerator, any block of a non-wild long icon is widened over the long wilds next to it.
 */
using System.Collections.Generic;
using System.Linq;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Game314
{
    internal class BrewfestIconEnumerator : LongIconEnumerator, IIconEnumerator
    {
        private readonly List<int> _longIcons;
        private readonly List<int> _longWilds;

        public BrewfestIconEnumerator(int reelCount, int lineCount, List<LongIcon> longIcons, ICollection<int> wildIcons)
            : base(reelCount, lineCount, longIcons)
        {
            _longIcons = longIcons.Where(x => !wildIcons.Contains(x.Icon)).Select(x => x.Icon).ToList();
            _longWilds = longIcons.Where(x => wildIcons.Contains(x.Icon)).Select(x => x.Icon).ToList();
        }

        /// <summary>
        /// Hides the base method with new, so calls made through a LongIconEnumerator reference
        /// reach the base version instead.
        /// </summary>
        public new void SetWinTapes(int reel, IEnumerable<int> tapes)
        {
            var list = tapes.ToList();
            // The tapes are copied into a list that ExtendLongIconsOverWilds edits in place.
            // Without a long wild among them, the tapes pass through unchanged.
            if (_longWilds.Any(list.Contains))
            {
                ExtendLongIconsOverWilds(list);
            }

            base.SetWinTapes(reel, list);
        }

        private void ExtendLongIconsOverWilds(List<int> tapes)
        {
            foreach (var icon in _longIcons)
            {
                // IndexOf finds only the first block of each icon; later blocks are left alone.
                var first = tapes.IndexOf(icon);
                // Skips an icon that is absent (-1) or that starts at index 0.
                if (first <= 0)
                    continue;

                var last = first;
                while (last + 1 < tapes.Count && tapes[last + 1] == icon)
                    last++;
                // Skips a block that reaches the last tape.
                if (last > tapes.Count - 2)
                    continue;

                // Example with long wild W and icon A: tapes [W, A, A, X] give first 1 and last 2,
                // so W at 0 becomes A, giving [A, A, A, X].
                for (var i = first - 1; i >= 0 && _longWilds.Contains(tapes[i]); i--)
                    tapes[i] = icon;
                for (var i = last + 1; i < tapes.Count && _longWilds.Contains(tapes[i]); i++)
                    tapes[i] = icon;
            }
        }
    }
}
