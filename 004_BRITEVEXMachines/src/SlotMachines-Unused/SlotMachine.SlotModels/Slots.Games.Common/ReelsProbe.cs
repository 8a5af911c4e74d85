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
