/*
 * Predicates and counts that decide whether anticipation applies, computed from the spin's icons
 * and the config. One method counts target icons on all reels up to a given reel, another sums the
 * possible target icons from a reel to the end, and IsPossibleToActivateAnticipationOnNextReels
 * compares such counts with the configured minimum. All members are virtual, and several ignore
 * their game field argument.
 */
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.Anticipation.Logic
{
    public class AnticipatorPredicatesAggregator
    {
        /// <summary>
        /// Util method to get amount of specific icons per reels up to specific reel
        /// </summary>
        /// <param name="context">Container of context data (Spin context, field geometry list, config)</param>
        /// <param name="gameFieldIndex">Gamefield index on which trigger was fired</param>
        /// <param name="reelIndex">Reel index on which trigger was fired</param>
        public virtual int GetIconsIdAmountUpToReel(AnticipatorPredicatesAggregatorContext context, int gameFieldIndex, int reelIndex)
        {
            var targetIcons = context.Config.TargetIconIds;
            var actualIconsOnLine = 0;
            foreach (var iconInfo in context.SpinContext.Icons)
            {
                // Counts reels up to and including reelIndex, across all game fields. For example,
                // with target {9} and icon 9 on reels 0, 2 and 3, reelIndex 2 gives 2.
                if (iconInfo.ReelIndex <= reelIndex && targetIcons.Contains(iconInfo.IconId))
                {
                    actualIconsOnLine++;
                }
            }
            return actualIconsOnLine;
        }

        public virtual int GetMaxWinIconsPossibleFromReel(AnticipatorPredicatesAggregatorContext context, int reelIndex)
        {
            var possibleLeftIconsToWin = 0;
            // Example: per-reel counts [1,1,1,1,1] with reelIndex 3 give 2. A reelIndex at or past
            // the end gives 0.
            for (var i = reelIndex; i < context.Config.PossibleIconsAmountPerReels.Count; i++)
            {
                possibleLeftIconsToWin += context.Config.PossibleIconsAmountPerReels[i];
            }
            return possibleLeftIconsToWin;
        }

        public virtual bool IsEnabledOnGameField(AnticipatorPredicatesAggregatorContext context, int gameFieldIndex)
        {
            return context.Config.GameFieldId == gameFieldIndex;
        }

        public virtual bool IsEnableAnticipationOnCurrentReel(AnticipatorPredicatesAggregatorContext context, int gameFieldIndex, int reelIndex)
        {
            // Indexes the list directly, so a reelIndex outside PossibleIconsAmountPerReels
            // throws.
            return context.Config.PossibleIconsAmountPerReels[reelIndex] > 0;
        }

        public virtual bool HasAnticipatedIconOnReel(AnticipatorPredicatesAggregatorContext context, int gameFieldIndex, int reelIndex)
        {
            foreach (var res in context.SpinContext.Icons)
            {
                // Returns on the first matching icon, regardless of game field.
                if (res.ReelIndex == reelIndex && context.Config.TargetIconIds.Contains(res.IconId))
                {
                    return true;
                }
            }
            return false;
        }

        public virtual bool IsPossibleToActivateAnticipationOnNextReels(AnticipatorPredicatesAggregatorContext context, int gameFieldIndex, int reelIndex, int iconsAmountInStoppedReels, int possibleIconsAmountInRestReels)
        {
            // Example: with a minimum of 2, two stopped icons and one possible remaining gives
            // true. The same with zero remaining gives false.
            return iconsAmountInStoppedReels >= context.Config.IconsMinNumForAnticipation && possibleIconsAmountInRestReels > 0;
        }
    }
}
