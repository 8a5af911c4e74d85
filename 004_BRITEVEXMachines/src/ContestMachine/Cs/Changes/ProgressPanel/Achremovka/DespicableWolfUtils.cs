/*
 * Helpers that read progressive state and icon positions out of spin responses and build a
 * sticky-wild animation. Reel grids are flattened into cell indexes, and those indexes are
 * intersected with the previous response's restored indexes. Each match becomes a sticky
 * animation, and all of them play in parallel between the start and the stop of one sound.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero.Actions;
using Evtero.Actions.Interval;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Shared.Common;
using ReelsEngine;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Common.StickyIcons;

namespace BRITEVEX.Machines.Slots.Components.ProgressPanel.Obsolete
{
    internal static class DespicableWolfUtils
    {
        /// <summary>
        /// Takes the first progressive state whose id is 0. LINQ First throws
        /// InvalidOperationException when there is no such state.
        /// </summary>
        public static NreProgressiveState GetProgressiveState(SpinResponseEx response)
        {
            return response.ProgressiveStates.First(state => state.id == 0);
        }

        /// <summary>
        /// Indexes arrive as objects, so each one is converted with Convert.ToInt32. A null array
        /// gives an empty sequence; otherwise the result is materialised into an array.
        /// </summary>
        public static IEnumerable<int> ConvertIconsIndexes(object[] iconsIndexes)
        {
            if (iconsIndexes == null)
            {
                return Enumerable.Empty<int>();
            }
            IEnumerable<int> indexes = from i in iconsIndexes
                select Convert.ToInt32(i);
            
            return indexes.ToArray<int>();
        }

        /// <summary>
        /// Lazily yields the flattened index of every cell showing drawId, going reel by reel, as
        /// row * reelCount + reel. With 5 reels, reel 2 row 1 gives 1*5+2 = 7.
        /// </summary>
        public static IEnumerable<int> GetIconsIndexes(List<List<int>> viewReels, int drawId)
        {
            int i = 0;
            while (i < viewReels.Count)
            {
                List<int> reel = viewReels[i];
                for (int j = 0; j < reel.Count; j++)
                {
                    if (reel[j] == drawId)
                    {
                        yield return j * viewReels.Count + i;
                    }
                }
                i++;
            }
            yield break;
        }

        public static AbstractIntervalAction BuildStickyToScatterAction(SpinResponseEx current, SpinResponseEx previous, IReelsConfig config, IIconModel icons, StickyIconsAnimator stickyAnimator)
        {
            // Needs restored indexes on both responses; the current ones are only checked, while
            // the previous ones supply the positions.
            if (current.RestoredIconsIndexes != null && previous != null && previous.RestoredIconsIndexes != null)
            {
                List<int> source = (from i in previous.RestoredIconsIndexes
                    select Convert.ToInt32(i)).ToList<int>();

                // Intersect keeps the previous indexes that now show symbol 23, without duplicates
                // and in the previous order; matches for 24 are appended after them.
                IEnumerable<int> hiddenWilds = source.Intersect(GetIconsIndexes(current.ViewReels, 23)).ToList<int>();
                hiddenWilds = hiddenWilds.Concat(source.Intersect(GetIconsIndexes(current.ViewReels, 24)));

                if (hiddenWilds.Count<int>() > 0)
                {
                    List<AbstractIntervalAction> animationActions = new List<AbstractIntervalAction>();
                    var wildSound = icons.GetIconSound(15);
                    foreach (int hiddenWild in hiddenWilds)
                    {
                        // Each flattened index is mapped back to a reel position through
                        // ReelsProbe and the config.
                        var line = ReelsProbe.GetReelLine(hiddenWild, config);
                        animationActions.Add(stickyAnimator.CreateStickyAnimation(line.X, line.Y, 20, 15, 114, null, true));
                    }
                    return new SeriesAction(
                        new BRITEVEX.Machines.Slots.Components.Actions.Sounds.PlaySoundAction(wildSound),
                        new ParallelInterval(animationActions),
                        new BRITEVEX.Machines.Slots.Components.Actions.Sounds.StopSoundAction(wildSound));
                }
            }
            // When an input is missing or nothing matches, the result is a zero-length action
            // rather than null.
            return new EmptyIntervalAction(0);
        }
        
        public static List<int> GetSameWilds(SpinResponseEx current, SpinResponseEx previous)
        {
            // Besides the null checks, this requires the previous response to have at least one
            // free-spin entry; current.RestoredIconsIndexes is not consulted here.
            if (previous != null && previous.RestoredIconsIndexes != null && 
                previous.FreeSpins.Count > 0)
            {
                int[] source = (from i in previous.RestoredIconsIndexes
                    select Convert.ToInt32(i)).ToArray<int>();

                List<int> hiddenWilds = source.Intersect(GetIconsIndexes(current.ViewReels, 23)).ToList<int>();
                hiddenWilds.AddRange(source.Intersect(GetIconsIndexes(current.ViewReels, 24)));
                return hiddenWilds;
            }
            // Returns a new empty list rather than null, so callers can enumerate it or add to it
            // directly.
            return Enumerable.Empty<int>().ToList();
        }
    }
}
