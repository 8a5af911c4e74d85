/*
 * Static helpers that read start-reel data: one flattens the reel lists in an anticipation config,
 * the other turns a reel's place in the start order into a delay.
 */
using System.Collections.Generic;
using System.Linq;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;

namespace BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto.StartReel
{
    public static class ReelsStartAnimationDtoAnalyzer
    {
        public static int[] GetAnticipatingReelNumbersInConfig(IAnticipationConfig anticipationConfig)
        {
            List<int> reelNumbers = new List<int>();

            // AnticipationReels is jagged; duplicates are dropped and first-seen order kept, e.g.
            // [[0,2],[2,4]] gives [0,2,4].
            for (int i = 0; i < anticipationConfig.AnticipationReels.Length; i++)
            {
                for (int j = 0; j < anticipationConfig.AnticipationReels[i].Length; j++)
                {
                    if (!reelNumbers.Contains(anticipationConfig.AnticipationReels[i][j]))
                    {
                        reelNumbers.Add(anticipationConfig.AnticipationReels[i][j]);
                    }
                }
            }

            return reelNumbers.ToArray();
        }

        public static int GetDelayByReelNumber(IReadOnlyList<ReelStartAnimationInfo> reelStartAnimationInfos, int reelNumber, bool shouldStartCurrentReel, int delay)
        {
            List<int> reelsToStart = new List<int>();
            for (int i = 0; i < reelStartAnimationInfos.Count; i++)
            {
                if (reelStartAnimationInfos[i].Reel.ShouldStart)
                {
                    reelsToStart.Add(reelStartAnimationInfos[i].Reel.ReelNumber);
                }
            }

            if (shouldStartCurrentReel)
            {
                reelsToStart.Add(reelNumber);
            }

            // The multiplier is the first position of reelNumber among reels marked to start, with
            // the current reel appended when requested; e.g. ShouldStart on reels 0 and 2,
            // reelNumber 3, flag true gives list [0,2,3], index 2, so delay 100 becomes 200, and
            // with the flag false reel 3 is absent so 100 × 3 = 300.
            int result = delay;
            if (reelsToStart.Contains(reelNumber))
            {
                result *= reelsToStart.IndexOf(reelNumber);
            }
            else
            {
                result *= reelNumber;
            }

            return result;
        }
    }
}
