/*
 * Adjusts a reel's win tapes before handing them to the base enumerator, but only when a long wild
 * icon is present. For each non-wild long icon, it finds the icon's first run on the tape. It then
 * overwrites the long wild entries directly before and after that run with the icon. For example,
 * with W a long wild and L a long icon, [W, W, L, L, X] becomes [L, L, L, L, X].
 */
using System.Collections.Generic;
using System.Linq;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Game313
{
    internal class WildSeasonsIconEnumerator : LongIconEnumerator, IIconEnumerator
    {
        private readonly IEnumerable<int> _longIcons;
        private readonly IEnumerable<int> _longWilds;

        public WildSeasonsIconEnumerator(int reelCount, int lineCount, List<LongIcon> longIcons, ICollection<int> wildIcons) 
            : base(reelCount, lineCount, longIcons)
        {
            // These are deferred queries, so they are re-evaluated against longIcons and wildIcons
            // on each use.
            _longIcons = longIcons.Where(x => !wildIcons.Contains(x.Icon)).Select(x => x.Icon);
            _longWilds = longIcons.Where(x => wildIcons.Contains(x.Icon)).Select(x => x.Icon);
        }

        public void SetWinTapes(int reel, IEnumerable<int> tapes)
        {
            // ToList copies the sequence, so the caller's collection is not changed.
            if (_longWilds.Any(wild => tapes.Contains(wild)))
                tapes = FixLongIconsUnderWilds(tapes.ToList());
            
            base.SetWinTapes(reel, tapes);
        }

        private IEnumerable<int> FixLongIconsUnderWilds(List<int> tapes)
        {
            foreach (var icon in _longIcons)
            {
                int inIndex = tapes.IndexOf(icon);
                // An icon that is missing from the tape, or whose run starts at index 0, is left
                // alone.
                if (inIndex <= 0)
                    continue;
                
                int outIndex = GetOutIndex(tapes, inIndex, icon);
                // The icon is skipped when its run reaches the last position.
                if (outIndex > tapes.Count - 2)
                    continue;
                
                for (int i = inIndex - 1; i >= 0 && _longWilds.Contains(tapes[i]); i--)
                    tapes[i] = icon;
                
                for (int i = outIndex + 1; i < tapes.Count && _longWilds.Contains(tapes[i]); i++)
                    tapes[i] = icon;
            }

            return tapes;
        }

        private static int GetOutIndex(IReadOnlyList<int> icons, int index, int icon)
        {
            int offset = 0;
            for (int i = index + 1; i < icons.Count && icons[i] == icon; i++)
                offset++;
            return index + offset;
        }
    }
}
