using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common
{
	public class ReelsProbe
	{
        public static bool DoReelsContainSymbolWithIndex(List<List<int>> reels, params int[] symbolsArr)
        {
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

	    // The icon's place on the reels counted line by line (row * reelsCount + reel), as LinearMatrixUtils counts.
	    public static int GetIconPosition(int reel, int line, int reelsCount)
	    {
	        return LinearMatrixUtils.GetLinearIndex(reel, line, reelsCount);
	    }

	    // Where each run of the icon starts on a reel strip (the strip wraps round): the cell holding it whose
	    // previous cell does not; a strip of that icon only starts at 0.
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

	    // The icon at index stands alone on the strip (wrapping round): neither neighbour is the same icon.
	    public static bool IsSingleIcon(int[] reel, int index)
	    {
	        var count = reel.Length;
	        if (count < 2)
	        {
	            return true;
	        }
	        var icon = reel[index];
	        return reel[(index - 1 + count) % count] != icon && reel[(index + 1) % count] != icon;
	    }

	    // Any of the icons stands within distance cells of index (either way, wrapping round, the cell itself included).
	    public static bool DoesHaveIconsInRange(int[] reel, int index, int distance, IReadOnlyList<int> icons)
	    {
	        if (icons == null || icons.Count == 0 || reel.Length == 0 || distance < 0)
	        {
	            return false;
	        }
	        var count = reel.Length;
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

	    // The reel (X) and line (Y) of a place counted line by line on the machine's reels, as GetIconPosition counts.
	    public static Evtero.Point GetReelLine(int position, ReelsEngine.IReelsConfig reelsConfig)
	    {
	        return GetReelLine(position, reelsConfig.ReelCount);
	    }

	    public static Evtero.Point GetReelLine(int position, int reelsCount)
	    {
	        return LinearMatrixUtils.LinearToMatrixIndex(position, reelsCount);
	    }
	}
}
