/*
 * Static helpers over reel data. They search reels for symbols, find runs and neighbours on
 * strips, convert between positions and reel/line pairs, build randomly rotated spun reels, and
 * replace icons in place. Strips are treated as circular, so indexes wrap from the end back to the
 * start.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common
{
	public static class ReelsProbe
	{
        /// <summary>
        /// Deep copy: the outer list and each reel list are new, while null reels stay null.
        /// </summary>
        public static List<List<int>> CopyReels(List<List<int>> reels)
        {
            if (reels == null)
            {
                return null;
            }
            var copy = new List<List<int>>(reels.Count);
            foreach (var reel in reels)
            {
                copy.Add(reel != null ? new List<int>(reel) : null);
            }
            return copy;
        }

        public static bool DoReelsContainSymbolWithIndex(List<List<int>> reels, params int[] symbolsArr)
        {
            // The inner break ends only the scan of the current reel. The result is true as soon
            // as any reel matched, whatever later reels hold.
            bool res = false;
            int reelsCount = reels.Count;
            for (int reelIndex = 0; reelIndex < reelsCount; reelIndex++)
            {
                int symbolCount = reels[reelIndex].Count;
                for (int symbolIndex = 0; symbolIndex < symbolCount; symbolIndex++ )
                {
                    if (DoArrayContainsSymbolWithIndex(symbolsArr, reels[reelIndex][symbolIndex]))
                    {
                        res = true;
                        break;
                    }
                }
            }
            return res;
        }

        public static bool DoReelsContainSymbolWithIndex(IReadOnlyList<IReadOnlyList<int>> reels, params int[] symbolsArr)
        {
            for (int reelIndex = 0; reelIndex < reels.Count; reelIndex++)
            {
                if (HasIntersection(reels[reelIndex], symbolsArr))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A null reel or a null symbol array counts as no intersection.
        /// </summary>
        public static bool HasIntersection(IReadOnlyList<int> reel, int[] symbolsArr)
        {
            if (reel == null || symbolsArr == null)
            {
                return false;
            }
            for (int symbolIndex = 0; symbolIndex < reel.Count; symbolIndex++)
            {
                if (DoArrayContainsSymbolWithIndex(symbolsArr, reel[symbolIndex]))
                {
                    return true;
                }
            }
            return false;
        }

	    public static bool DoArrayContainsSymbolWithIndex(int[] symbolsArr, int iconIndex)
	    {
	        int count = symbolsArr.Length;
	        for (int i = 0; i < count; i++)
	        {
	            if (symbolsArr[i] == iconIndex)
	            {
	                return true;
	            }
	        }

	        return false;
	    }

	    public static int GetIconPosition(int reel, int line, int reelsCount)
	    {
	        return LinearMatrixUtils.GetLinearIndex(reel, line, reelsCount);
	    }

	    /// <summary>
	    /// Collects the start of each run of icon, meaning a cell whose wrapped predecessor
	    /// differs. Example: [5,1,5,5,2] with icon 5 gives [0, 2]. A strip made only of icon has no
	    /// such start, so [0] is returned.
	    /// </summary>
	    public static List<int> GetOccurenceIndexes(List<int> reel, int icon)
	    {
	        var indexes = new List<int>();
	        var count = reel.Count;
	        for (int i = 0; i < count; i++)
	        {
	            if (reel[i] == icon && reel[(i - 1 + count) % count] != icon)
	            {
	                indexes.Add(i);
	            }
	        }
	        if (indexes.Count == 0 && count > 0 && reel[0] == icon)
	        {
	            indexes.Add(0);
	        }
	        return indexes;
	    }

	    /// <summary>
	    /// True when neither wrapped neighbour equals the icon at index; strips shorter than 2
	    /// always count as single. Example: [3,7,3] at index 1 is single, but at index 0 the
	    /// wrapped predecessor is also 3.
	    /// </summary>
	    public static bool IsSingleIcon(this int[] reel, int index)
	    {
	        var count = reel.Length;
	        if (count < 2)
	        {
	            return true;
	        }
	        var icon = reel[index];
	        return reel[(index - 1 + count) % count] != icon && reel[(index + 1) % count] != icon;
	    }

	    public static bool DoesHaveIconsInRange(int[] reel, int index, int distance, IReadOnlyList<int> icons)
	    {
	        if (icons == null || icons.Count == 0 || reel.Length == 0 || distance < 0)
	        {
	            return false;
	        }
	        var count = reel.Length;
	        // Checks cells index-distance through index+distance, wrapping both ways; the double
	        // modulo keeps negative positions in range. Example: length 5, index 0 and distance 1
	        // check cells 4, 0 and 1.
	        for (int d = -distance; d <= distance; d++)
	        {
	            var cell = reel[((index + d) % count + count) % count];
	            for (int i = 0; i < icons.Count; i++)
	            {
	                if (icons[i] == cell)
	                {
	                    return true;
	                }
	            }
	        }
	        return false;
	    }

	    public static Evtero.Point GetReelLine(int position, ReelsEngine.IReelsConfig reelsConfig)
	    {
	        return GetReelLine(position, reelsConfig.ReelCount);
	    }

	    public static Evtero.Point GetReelLine(int position, int reelsCount)
	    {
	        return LinearMatrixUtils.LinearToMatrixIndex(position, reelsCount);
	    }
	    /// <summary>
	    /// Rotates each strip left by a shift, so the result starts at that offset. Example: strip
	    /// [3,5,7,9] with shift 1 becomes [5,7,9,3]. Shifts are random when applyShift is true and
	    /// 0 otherwise, and empty strips keep shift 0.
	    /// </summary>
	    public static List<List<int>> PrepareSpinedReels(BRITEVEX.Machines.Slots.Info.SlotParams slotParams, int[][] reels,
	        System.Random random, bool applyShift = true)
	    {
	        if (reels == null || reels.Length == 0)
	        {
	            return null;
	        }

	        var reelsCount = reels.Length;
	        var reelShift = new int[reelsCount];
	        if (applyShift)
	        {
	            var rnd = random ?? new System.Random();
	            var symbols = new List<int>();
	            if (slotParams != null)
	            {
	                foreach (var symbol in slotParams.Symbols)
	                {
	                    symbols.Add(symbol.Index);
	                }
	            }
	            for (var i = 0; i < reelsCount; i++)
	            {
	                if (reels[i].Length == 0)
	                {
	                    continue;
	                }
	                reelShift[i] = rnd.Next(0, reels[i].Length);
	                // When slot symbols are given, the random start is moved so it does not fall
	                // inside a run of one listed symbol.
	                if (symbols.Count > 0)
	                {
	                    reelShift[i] = GetSymbolShift(symbols, reels[i], reelShift[i]);
	                }
	            }
	        }

	        var resultReels = new List<List<int>>(reelsCount);
	        for (var reelNumber = 0; reelNumber < reelsCount; reelNumber++)
	        {
	            var reelLength = reels[reelNumber].Length;
	            var columnElements = new List<int>(reelLength);
	            for (var reelIconNumber = 0; reelIconNumber < reelLength; reelIconNumber++)
	            {
	                columnElements.Add(reels[reelNumber][(reelIconNumber + reelShift[reelNumber]) % reelLength]);
	            }
	            resultReels.Add(columnElements);
	        }
	        return resultReels;
	    }

	    public static List<List<int>> ToLineReel(List<List<int>> reels)
	    {
	        return BRITEVEX.Machines.Slots.Components.ReelsLayoutExtensions.ToLineReel(reels);
	    }

	    public static List<List<int>> GetSpinedReels(int[][] spinedReels)
	    {
	        return BRITEVEX.Machines.Slots.Components.ReelsLayoutExtensions.GetSpinedReels(spinedReels);
	    }

	    public static List<List<int>> PrepareSpinedReels(BRITEVEX.Machines.Slots.Info.SlotParams slotParams, List<List<int>> lineReels,
	        System.Random random, bool applyShift)
	    {
	        // The line-major input is turned into per-reel strips before shifting.
	        var strips = ToStrips(lineReels);
	        return strips == null ? null : PrepareSpinedReels(slotParams, strips, random, applyShift);
	    }

	    public static List<List<int>> PrepareReelsIconSpinedReels(BRITEVEX.Machines.Slots.Info.SlotParams slotParams, List<List<int>> lineReels,
	        System.Random random, bool applyShift)
	    {
	        var strips = ToStrips(lineReels);
	        // Passes null slot params, so shifts are plain random positions with no symbol
	        // adjustment.
	        return strips == null ? null : PrepareSpinedReels(null, strips, random, applyShift);
	    }

	    private static int[][] ToStrips(List<List<int>> lineReels)
	    {
	        if (lineReels == null || lineReels.Count == 0)
	        {
	            return null;
	        }

	        // The longest row sets the reel count passed to ToReelLine.
	        var reelCount = 0;
	        foreach (var line in lineReels)
	        {
	            reelCount = System.Math.Max(reelCount, line.Count);
	        }

	        var reels = BRITEVEX.Machines.Slots.Components.ReelsLayoutExtensions.ToReelLine(lineReels, reelCount);
	        var strips = new int[reels.Count][];
	        for (var i = 0; i < reels.Count; i++)
	        {
	            strips[i] = reels[i].ToArray();
	        }
	        return strips;
	    }

	    /// <summary>
	    /// Walks forward from shift and returns the first position whose predecessor and own cell
	    /// are not the same listed symbol. Example: with symbols {4}, reel [4,4,1,2] and shift 0,
	    /// cells 0 and 1 are both 4, so the walk moves on; cells 1 and 2 differ, giving 2. The
	    /// result is the cell after the checked pair, so even an acceptable shift moves by one. If
	    /// every pair is the same listed symbol, shift is returned unchanged.
	    /// </summary>
	    private static int GetSymbolShift(IList<int> symbols, IList<int> reel, int shift)
	    {
	        var reelSize = reel.Count;
	        for (var i = 0; i < reelSize; i++)
	        {
	            var reelPosition = (i + shift) % reelSize;
	            var nextReelPosition = (i + shift + 1) % reelSize;
	            if ((!symbols.Contains(reel[reelPosition]) && !symbols.Contains(reel[nextReelPosition]))
	                || reel[reelPosition] != reel[nextReelPosition])
	            {
	                return nextReelPosition;
	            }
	        }
	        return shift;
	    }

	    /// <summary>
	    /// Null reels are skipped, and each list is changed in place.
	    /// </summary>
	    public static void ReplaceIconWithOtherIcon(IEnumerable<IList<int>> reels, int iconToReplace, int otherIcon)
	    {
	        if (reels == null)
	        {
	            return;
	        }
	        foreach (var reel in reels)
	        {
	            if (reel == null)
	            {
	                continue;
	            }
	            for (var i = 0; i < reel.Count; i++)
	            {
	                if (reel[i] == iconToReplace)
	                {
	                    reel[i] = otherIcon;
	                }
	            }
	        }
	    }

	    public static void ReplaceIconWithUniqueRandomIcon(List<List<int>> reels, int iconToReplace, int[] iconIds, System.Random random)
	    {
	        foreach (var reel in reels)
	        {
	            for (var i = 0; i < reel.Count; i++)
	            {
	                if (reel[i] != iconToReplace)
	                {
	                    continue;
	                }

	                // Free icons are those not already on this reel, checked after earlier
	                // replacements. Repeated targets on one reel therefore get different icons
	                // while any remain. When none are free, any id from iconIds is drawn.
	                var free = new List<int>();
	                foreach (var icon in iconIds)
	                {
	                    if (!reel.Contains(icon))
	                    {
	                        free.Add(icon);
	                    }
	                }
	                reel[i] = free.Count > 0 ? free[random.Next(free.Count)] : iconIds[random.Next(iconIds.Length)];
	            }
	        }
	    }
	}
}
