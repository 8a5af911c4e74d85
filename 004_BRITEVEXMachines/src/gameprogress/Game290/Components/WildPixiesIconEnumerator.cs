/*
 * Extends the long-icon enumerator so that wilds next to a non-wild long icon on a win tape are
 * turned into that icon. The constructor splits the configured long icons into non-wild and wild
 * sets. SetWinTapes rewrites a copy of the tape only if it holds a long wild, then passes it to
 * the base. FixLongIconsUnderWilds uses GetOutIndex to find where each icon's run ends.
 */
using System.Collections.Generic;
using System.Linq;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Game290
{
    internal class WildPixiesIconEnumerator : LongIconEnumerator, IIconEnumerator
    {
        #region private fields
        /// <summary>
        /// Both fields are deferred LINQ queries, re-run on each use, so they follow the current
        /// contents of the lists given to the constructor.
        /// </summary>
        private readonly IEnumerable<int> _longIcons;
        private readonly IEnumerable<int> _longWilds;
        #endregion
        #region constructor
        public WildPixiesIconEnumerator(int reelCount, int lineCount, List<LongIcon> longIcons, ICollection<int> wildIcons)
            : base(reelCount, lineCount, longIcons)
        {
            _longIcons = longIcons.Where(x => !wildIcons.Contains(x.Icon)).Select(x => x.Icon);
            _longWilds = longIcons.Where(x => wildIcons.Contains(x.Icon)).Select(x => x.Icon);
        }
        #endregion
        #region new public methods
        public void SetWinTapes(int reel, IEnumerable<int> tapes)
        {
            // Tapes without any long wild go to the base unchanged; otherwise a list copy is
            // rewritten.
            if (_longWilds.Any(wild => tapes.Contains(wild)))
            { tapes = FixLongIconsUnderWilds(tapes.ToList()); }
            base.SetWinTapes(reel, tapes);
        }
        #endregion
        #region private methods
        private IEnumerable<int> FixLongIconsUnderWilds(List<int> tapes)
        {
            foreach (var icon in _longIcons)
            {
                // IndexOf finds only the first occurrence of each icon; -1 (absent) and 0 (no cell
                // above) are skipped.
                var index = tapes.IndexOf(icon);
                if (index <= 0) 
                { continue; }
                var outIndex = GetOutIndex(tapes, index, icon);
                // Skips when the run reaches the last cell. Example: [W,W,5,5,W] has icon 5 at 2
                // and outIndex 3, and 3 > 3 is false. Wilds at 1 and 0 then become 5, and so does
                // the wild at 4.
                if (outIndex > tapes.Count - 2)
                { continue; }
                for (var i = index - 1; i >= 0 && _longWilds.Contains(tapes[i]); i--)
                { tapes[i] = icon; }
                for (var i = outIndex + 1; i < tapes.Count && _longWilds.Contains(tapes[i]); i++)
                { tapes[i] = icon; }
            }
            return tapes;
        }

        /// <summary>
        /// Returns the index of the last cell in the run of equal icons starting at index; for
        /// [3,7,7,2] and index 1 it returns 2.
        /// </summary>
        private static int GetOutIndex(IReadOnlyList<int> icons, int index, int icon)
        {
            var inc = 0;
            for (var j = index + 1; j < icons.Count && icons[j] == icon; j++)
            { inc++; }
            return index + inc;
        }
        #endregion
    }
}
