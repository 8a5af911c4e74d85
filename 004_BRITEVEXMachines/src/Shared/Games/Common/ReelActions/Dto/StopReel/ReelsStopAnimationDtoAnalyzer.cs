/*
 * Stateless helpers that read a list of per-reel stop records to decide anticipation when a reel
 * stops: which reels are highlighted or accelerated, how many trigger icons have landed, and
 * whether a win is still possible or this is its last chance. Most methods index the list by reel
 * number and walk backward from the reel before the current one, so they rely on entry n
 * describing reel n. The config arrays AnticipationIcons, MinIconsForWin and AnticipationReels are
 * read as parallel by position. Each call works only on its arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ReelsEngine.BaseGame.Config;
using Evtero.Ext;

namespace BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto.StopReel
{
    public static class ReelsStopAnimationDtoAnalyzer
    {
        /// <summary>
        /// Reel numbers are returned in list order, for every record whose Highlight is set.
        /// </summary>
        public static int[] GetHighlightedReels(IReadOnlyList<ReelStopAnimationInfo> reelStopAnimations)
        {
            List<int> highlightedReels = new List<int>();
            for (int i = 0; i < reelStopAnimations.Count; i++)
            {
                if (reelStopAnimations[i].Highlight != null)
                {
                    highlightedReels.Add(reelStopAnimations[i].Reel.ReelNumber);
                }
            }

            return highlightedReels.ToArray();
        }

        /// <summary>
        /// Walks from reelNumber−1 down to 0 and counts, per icon index, the reels that are both
        /// highlighted and carry a trigger icon; pairs come out in the order first met walking
        /// backward, e.g. reels 0 and 2 with icon 5 and reel 1 with icon 7 before reel 3 give
        /// [(5,2),(7,1)].
        /// </summary>
        public static List<KeyValuePair<int, int>> GetAllTriggeredIconsAttempts(IReadOnlyList<ReelStopAnimationInfo> reelStopAnimations, ReelStopAnimationInfo.ReelInfo reelInfo)
        {
            List<int> iconIndexes = new List<int>();
            List<int> attempts = new List<int>();
            for (int reelIndex = reelInfo.ReelNumber - 1; reelIndex >= 0; reelIndex--)
            {
                if (reelStopAnimations[reelIndex].Highlight != null && reelStopAnimations[reelIndex].TriggerIcon != null)
                {
                    int iconIndex = reelStopAnimations[reelIndex].TriggerIcon.IconIndex;

                    if (iconIndexes.Contains(iconIndex))
                    {
                        int position = iconIndexes.FindIndex(x => x == iconIndex);
                        attempts[position]++;
                    }
                    else
                    {
                        iconIndexes.Add(iconIndex);
                        attempts.Add(1);
                    }
                }
            }

            List<KeyValuePair<int, int>> result = new List<KeyValuePair<int, int>>();

            // With nothing counted the result is an empty list, not null.
            if (iconIndexes.Count > 0 && attempts.Count > 0)
            {

                for (int i = 0; i < iconIndexes.Count; i++)
                {
                    result.Add(new KeyValuePair<int, int>(iconIndexes[i], attempts[i]) );
                }
            }

            return result;
        }

        /// <summary>
        /// Unlike GetAllTriggeredIconsAttempts, highlight is ignored and the whole list is filtered
        /// by reel number rather than indexed, so groups follow first appearance in forward list
        /// order.
        /// </summary>
        public static List<KeyValuePair<int, int>> GetAllTriggeredIconsAttemptsWithoutHighlight(IReadOnlyList<ReelStopAnimationInfo> reelStopAnimations, ReelStopAnimationInfo.ReelInfo reelInfo)
        {
            return
                (from info in reelStopAnimations where IsReelBeforeCurrentAndHasTriggerIcon(info, reelInfo) select
                    info.TriggerIcon.IconIndex
                    into i group i by i
                    into @group select new KeyValuePair<int, int>(@group.Key, @group.Count()))
                .ToListOrSelf();
        }

        /// <summary>
        /// Counts every record in the list with the same icon, not only earlier reels; e.g.
        /// IconsForWin 3, one matching reel and one remaining win reel give 3−1−1−1 = 0, so true.
        /// </summary>
        public static bool IsReelLastForCurrentTriggerWinCombination(IReadOnlyList<ReelStopAnimationInfo> reelStopAnimations, ReelStopAnimationInfo.TriggerIconInfo triggerIconInfo)
        {
            int triggeredCount = 0;
            for (int i = 0; i < reelStopAnimations.Count; i++)
            {
                if (reelStopAnimations[i].TriggerIcon != null && reelStopAnimations[i].TriggerIcon.IconIndex == triggerIconInfo.IconIndex)
                {
                    triggeredCount++;
                }
            }

            int remainingReelsCount = triggerIconInfo.RemainWinReelNumbers.Count;
            return triggerIconInfo.IconsForWin - triggeredCount - remainingReelsCount - 1 <= 0;
        }

        /// <summary>
        /// An empty list returns false; the missing count starts at 0, so icons already over their
        /// minimum do not lower it.
        /// </summary>
        public static bool IsReelLastForAnyWinCombination(IAnticipationConfig anticipationConfig, List<KeyValuePair<int, int>> triggeredIconIndexes)
        {
            if (triggeredIconIndexes.Count == 0)
            {
                return false;
            }

            int maxMissingIcons = 0;
            for (int i = 0; i < triggeredIconIndexes.Count; i++)
            {
                // Every key must appear in AnticipationIcons; a −1 from FindIndex would throw when
                // used to index MinIconsForWin.
                int iconPosition = Array.FindIndex(anticipationConfig.AnticipationIcons, x => x == triggeredIconIndexes[i].Key);
                int missingIcons = anticipationConfig.MinIconsForWin[iconPosition] - triggeredIconIndexes[i].Value;
                if (missingIcons > maxMissingIcons)
                {
                    maxMissingIcons = missingIcons;
                }
            }

            // True when the icon furthest from its minimum lacks at most one, e.g. MinIconsForWin
            // 3 with 2 landed leaves 1 missing.
            return maxMissingIcons <= 1;
        }

        /// <summary>
        /// A null trigger gives false; otherwise the trigger's own IconsForWin is the target.
        /// </summary>
        public static bool CouldReelBeWinByTriggerIcon(IReadOnlyList<ReelStopAnimationInfo> reelStopAnimations, ReelStopAnimationInfo.ReelInfo reelInfo, ReelStopAnimationInfo.TriggerIconInfo triggerIconInfo, IAnticipationConfig anticipationConfig)
        {
            if (triggerIconInfo == null)
            {
                return false;
            }

            return CouldReelBeWinByTriggerIconWithIconsToWinUnsafe(reelStopAnimations, reelInfo, triggerIconInfo, anticipationConfig, triggerIconInfo.IconsForWin);
        }

        /// <summary>
        /// Same as CouldReelBeWinByTriggerIcon but with the target count supplied by the caller.
        /// </summary>
        public static bool CouldReelBeWinByTriggerIconWithIconsToWin(IReadOnlyList<ReelStopAnimationInfo> reelStopAnimations, ReelStopAnimationInfo.ReelInfo reelInfo, ReelStopAnimationInfo.TriggerIconInfo triggerIconInfo, IAnticipationConfig anticipationConfig, int iconsToWin)
        {
            if (triggerIconInfo == null)
            {
                return false;
            }

            return CouldReelBeWinByTriggerIconWithIconsToWinUnsafe(reelStopAnimations, reelInfo, triggerIconInfo, anticipationConfig, iconsToWin);
        }

        /// <summary>
        /// Needs a non-null trigger, which both public wrappers check first. An earlier reel counts
        /// when its trigger icon matches, or for any trigger icon at all when the given icon is
        /// listed in AnticipationIcons.
        /// </summary>
        private static bool CouldReelBeWinByTriggerIconWithIconsToWinUnsafe(IReadOnlyList<ReelStopAnimationInfo> reelStopAnimations, ReelStopAnimationInfo.ReelInfo reelInfo, ReelStopAnimationInfo.TriggerIconInfo triggerIconInfo, IAnticipationConfig anticipationConfig, int iconsToWin)
        {
            int triggeredCount = 0;
            for (int reelIndex = reelInfo.ReelNumber - 1; reelIndex >= 0; reelIndex--)
            {
                if (reelStopAnimations[reelIndex].TriggerIcon != null)
                {
                    if (reelStopAnimations[reelIndex].TriggerIcon.IconIndex == triggerIconInfo.IconIndex || anticipationConfig.AnticipationIcons.Contains(triggerIconInfo.IconIndex) )
                    {
                        triggeredCount++;
                    }
                }
            }

            triggeredCount++; // including anticipating reel

            // E.g. one matching earlier reel plus this reel gives 2, and with one remaining win
            // reel 2 + 1 ≥ 3 holds.
            return triggeredCount + triggerIconInfo.RemainWinReelNumbers.Count >= iconsToWin;
        }

        /// <summary>
        /// Only highlighted earlier reels count as hits; config reels after the current one count
        /// as chances. An icon fails when hits + chances &lt; MinIconsForWin, e.g. minimum 3, one
        /// hit and config reels {0,2,4} at reel 2 give 1 + 1 − 3 &lt; 0.
        /// </summary>
        public static List<int> GetFailedWinCombinationTriggerIndexes(IReadOnlyList<ReelStopAnimationInfo> reelStopAnimations, IAnticipationConfig anticipationConfig, ReelStopAnimationInfo.ReelInfo reelInfo)
        {
            List<KeyValuePair<int, int>> attempts = GetAllTriggeredIconsAttempts(reelStopAnimations, reelInfo);
            List<KeyValuePair<int, bool>> results = new List<KeyValuePair<int, bool>>();

            for (int i = 0; i < anticipationConfig.AnticipationIcons.Length; i++)
            {
                int triggerIconIndex = anticipationConfig.AnticipationIcons[i];
                int minIconsForWin = anticipationConfig.MinIconsForWin[i];
                int remainingReelsCount = anticipationConfig.AnticipationReels[i].Count(reelForWinIndex => reelForWinIndex > reelInfo.ReelNumber);
                int attemptIndex = attempts.FindIndex(pair => pair.Key == triggerIconIndex);

                if (attemptIndex == -1)
                {
                    results.Add(new KeyValuePair<int, bool>(triggerIconIndex, remainingReelsCount - minIconsForWin >= 0));
                }
                else
                {
                    results.Add(new KeyValuePair<int, bool>(triggerIconIndex, attempts[attemptIndex].Value + remainingReelsCount - minIconsForWin >= 0));
                }
            }

            return results.Where(pair => !pair.Value).Select(pair => pair.Key).ToListOrSelf();
        }

        /// <summary>
        /// Same check, but config reels from the current one on count as chances and hits come from
        /// the caller; the example above becomes 1 + 2 − 3 = 0, so icon stays possible.
        /// </summary>
        public static List<int> GetFailedWinCombinationTriggerIndexesIncludingCurrentReel(IReadOnlyList<ReelStopAnimationInfo> reelStopAnimations, IAnticipationConfig anticipationConfig, ReelStopAnimationInfo.ReelInfo reelInfo, List<KeyValuePair<int, int>> triggeredIconIndexes)
        {
            List<KeyValuePair<int, bool>> results = new List<KeyValuePair<int, bool>>();

            for (int i = 0; i < anticipationConfig.AnticipationIcons.Length; i++)
            {
                int triggerIconIndex = anticipationConfig.AnticipationIcons[i];
                int minIconsForWin = anticipationConfig.MinIconsForWin[i];
                int remainingReelsCount = anticipationConfig.AnticipationReels[i].Count(reelForWinIndex => reelForWinIndex >= reelInfo.ReelNumber);
                int attemptIndex = triggeredIconIndexes.FindIndex(pair => pair.Key == triggerIconIndex);

                if (attemptIndex == -1)
                {
                    results.Add(new KeyValuePair<int, bool>(triggerIconIndex, remainingReelsCount - minIconsForWin >= 0));
                }
                else
                {
                    results.Add(new KeyValuePair<int, bool>(triggerIconIndex, triggeredIconIndexes[attemptIndex].Value + remainingReelsCount - minIconsForWin >= 0));
                }
            }

            return results.Where(pair => !pair.Value).Select(pair => pair.Key).ToListOrSelf();
        }

        public static bool IsAnyPreviousReelAccelerated(IReadOnlyList<ReelStopAnimationInfo> reelStopAnimations, int reelNumber)
        {
            return GetFirstPreviousAcceleratedReelInfo(reelStopAnimations, reelNumber) != null;
        }

        /// <summary>
        /// Returns the nearest earlier reel with Acceleration set, searching backward; null for
        /// reel 0 or when none is found.
        /// </summary>
        public static ReelStopAnimationInfo GetFirstPreviousAcceleratedReelInfo(IReadOnlyList<ReelStopAnimationInfo> reelStopAnimations, int reelNumber)
        {
            ReelStopAnimationInfo result = null;
            for (int reelIndex = reelNumber - 1; reelIndex >= 0; reelIndex--)
            {
                if (reelStopAnimations[reelIndex].Acceleration != null)
                {
                    result = reelStopAnimations[reelIndex];
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// The loop does not stop at the first hit, but the result is only whether any earlier reel
        /// has Highlight set.
        /// </summary>
        public static bool IsAnyPreviousReelHighlighted(IReadOnlyList<ReelStopAnimationInfo> reelStopAnimations, int reelNumber)
        {
            bool isHighlighted = false;
            for (int reelIndex = reelNumber - 1; reelIndex >= 0; reelIndex--)
            {
                if (reelStopAnimations[reelIndex].Highlight != null)
                {
                    isHighlighted = true;
                }
            }

            return isHighlighted;
        }

        /// <summary>
        /// Reel 0 is first only if it has a trigger and the config lists reel 0 first for that
        /// icon. For other reels, the first record in the whole list with a trigger icon, later
        /// reels included, must be this reel, and with no trigger anywhere the result is true.
        /// </summary>
        public static bool IsReelFirstTriggered(IReadOnlyList<ReelStopAnimationInfo> reelStopAnimations, ReelStopAnimationInfo.ReelInfo reelInfo, ReelStopAnimationInfo.TriggerIconInfo triggerIconInfo, IAnticipationConfig anticipationConfig)
        {
            bool isFirstTriggered = false;
            if (reelInfo.ReelNumber == 0)
            {
                if (triggerIconInfo != null)
                {
                    var reelNumberWhereTriggerHappend = anticipationConfig.AnticipationReels[triggerIconInfo.IconPositionInConfig][0];
                    if (reelInfo.ReelNumber == reelNumberWhereTriggerHappend)
                    {
                        isFirstTriggered = true;
                    }
                }
            }
            else
            {
                ReelStopAnimationInfo[] triggeredReels = Array.FindAll(reelStopAnimations.ToArrayOrSelf(), info => info.TriggerIcon != null);
                if (triggeredReels.Length > 0)
                {
                    isFirstTriggered = triggeredReels[0].Reel.ReelNumber == reelInfo.ReelNumber;
                }
                else
                {
                    isFirstTriggered = true;//it's a current reel that wins
                }
            }

            return isFirstTriggered;
        }

        /// <summary>
        /// Reel 0 has no previous reel, so false; otherwise only the record directly before is
        /// checked.
        /// </summary>
        public static bool IsPreviousReelContainsTriggerIcon(IReadOnlyList<ReelStopAnimationInfo> reelStopAnimations, int reelNumber)
        {
            if (reelNumber == 0)
            {
                return false;
            }

            return reelStopAnimations[reelNumber - 1].TriggerIcon != null;
        }

        /// <summary>
        /// Needs a non-empty list, since index 0 is read without a check.
        /// </summary>
        public static bool IsFirstReelContainsTriggerIcon(IReadOnlyList<ReelStopAnimationInfo> reelStopAnimations)
        {
            return reelStopAnimations[0].TriggerIcon != null;
        }

        /// <summary>
        /// Same rule as the start-reel delay, using ShouldStop; e.g. ShouldStop on reels 1 and 3,
        /// reelNumber 4, flag true gives [1,3,4], index 2, so delay 50 becomes 100, and with the
        /// flag false 50 × 4 = 200.
        /// </summary>
        public static int GetDelayByReelNumber(IReadOnlyList<ReelStopAnimationInfo> reelStopAnimations, int reelNumber, bool shouldStopCurrentReel, int delay)
        {
            List<int> reelsToStop = new List<int>();
            for (int i = 0; i < reelStopAnimations.Count; i++)
            {
                if (reelStopAnimations[i].Reel.ShouldStop)
                {
                    reelsToStop.Add(reelStopAnimations[i].Reel.ReelNumber);
                }
            }

            if (shouldStopCurrentReel)
            {
                reelsToStop.Add(reelNumber);
            }

            int position = reelsToStop.Contains(reelNumber) ? reelsToStop.IndexOf(reelNumber) : reelNumber;
            return delay * position;
        }

        /// <summary>
        /// Used as the filter in GetAllTriggeredIconsAttemptsWithoutHighlight; compares reel
        /// numbers, so it does not depend on list position.
        /// </summary>
        public static bool IsReelBeforeCurrentAndHasTriggerIcon(ReelStopAnimationInfo reel, ReelStopAnimationInfo.ReelInfo currentReelInfo)
        {
            return reel.Reel.ReelNumber < currentReelInfo.ReelNumber && reel.TriggerIcon != null;
        }
    }
}
