/*
 * Static helpers shared by the expanding-wild line actions. GetExpandableWildReels chooses the
 * reels once. ExpandWildAction starts one expand animation on each chosen reel.
 * AllLinesBlinkAction merges every win line and, through UpdateWildAction, stops the previous
 * animations and starts cycling ones on the winning cells of those reels. GetStopWildAction ends
 * the set it is given. Each builder returns its parameter list, and the caller passes that list to
 * the next builder as the set to stop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame.ReelNetAPI;


namespace BRITEVEX.Machines.Slots.Components.Actions.ExpandableWilds
{
    class ExpandableWildHelper
    {
        /// <summary>
        /// A reel qualifies when its visible icon list has exactly WildSize entries, holds a wild
        /// icon, and some win line uses one of its cells. Cell indexes are row-major, so with 5
        /// reels index 12 lies on reel 12 % 5 = 2. Each reel is added at most once.
        /// </summary>
        public static List<int> GetExpandableWildReels(List<List<int>> viewReels, IReadOnlyCollection<Line> winLines,
            List<int> wildIcons, IWildEnumerator wildEnumerator, int reelCount)
        {
            var result = new List<int>();
            // Without win lines no reel can qualify, so the scan is skipped.
            if (winLines.Count == 0)
            {
                return result;
            }
            

            for (int reel = 0; reel < viewReels.Count; reel++)
            {
                var iconsOnReel = viewReels[reel];
                if (iconsOnReel.Count == wildEnumerator.WildSize && iconsOnReel.Intersect(wildIcons).Any())
                {
                    // wild on reel
                    if (winLines.Any(line => line.IconsIndexes.Select(idx => idx%reelCount).Any(reelIndex => reelIndex == reel)))
                    {
                        result.Add(reel);
                    }
                 }
            }

            return result;
        }

        public static bool IsExpandableWild(List<int> wildReels, int reel)
        {
            return wildReels.Contains(reel);
        }

        /// <summary>
        /// The sequence is enumerated when the action runs, not when it is built, so the action
        /// stops whatever that collection holds at run time.
        /// </summary>
        public static AbstractIntervalAction GetStopWildAction(IReelAnimationActivator wildActivator,
            IEnumerable<ReelActivatorParameters> reelActivatorParameters)
        {
            var stopWildAction = new FuncAction(() =>
            {
                foreach (var wildParameters in reelActivatorParameters)
                {
                    wildActivator.Stop(wildParameters);
                }
            });
            return stopWildAction;
        }

        /// <summary>
        /// Each start is paired with a delay of its animation length inside one ParallelAction, so
        /// the whole action lasts as long as the longest expand animation; with no wild reels it is
        /// empty. The parameters exist before the action runs, so callers can store them right
        /// away.
        /// </summary>
        public static Tuple<List<ReelActivatorParameters>, AbstractIntervalAction> ExpandWildAction(
            List<List<int>> viewReels,
            List<int> wildIcons,
            IWildEnumerator wildEnumerator,
            IReelAnimationActivator wildActivator,
            List<int> wildReels)
        {
            var parallelActions = new List<AbstractIntervalAction>();
            var parameters = new List<ReelActivatorParameters>();

            for (var reelIndex = 0; reelIndex < viewReels.Count; reelIndex++)
            {
                if (!IsExpandableWild(wildReels, reelIndex))
                {
                    continue;
                }

                var iconsOnReel = viewReels[reelIndex];

                // Takes the first wild value in reel order and the first row holding it; for reels
                // chosen by GetExpandableWildReels a match exists, so First does not throw.
                int wildIdx = iconsOnReel.Intersect(wildIcons).First();
                var lineOnReel = iconsOnReel.IndexOf(wildIdx);


                var info = wildEnumerator.GetIconIndex(wildIdx, reelIndex, lineOnReel, viewReels);
                var position = wildEnumerator.GetIconPosition(wildIdx, reelIndex, lineOnReel, viewReels);

                var activatorParameters = new ReelActivatorParameters(reelIndex, position, info, lineOnReel);
                parameters.Add(activatorParameters);
                parallelActions.Add(
                    new FuncAction(() => wildActivator.Start(activatorParameters)));
                parallelActions.Add(new DelayAction(wildActivator.AnimationDuration(activatorParameters)));
            }

            var expandWildAction = new ParallelAction(parallelActions);
            return new Tuple<List<ReelActivatorParameters>, AbstractIntervalAction>(parameters, expandWildAction);
        }

        /// <summary>
        /// The new parameters are computed at build time. When the action runs, every old animation
        /// is stopped before any new one starts.
        /// </summary>
        public static Tuple<List<ReelActivatorParameters>, AbstractIntervalAction> UpdateWildAction(
            IEnumerable<ReelActivatorParameters> oldParams, List<List<int>> viewReels, Line winLine,
            List<int> wildIcons,
            IWildEnumerator wildEnumerator,
            IReelAnimationActivator wildActivator,
            List<int> wildReels,
            int reelCount)
        {
            var newParams = CollectReelActivationParameters(viewReels, winLine, wildIcons, wildEnumerator, wildReels,
                reelCount);

            var updateWildAction = new FuncAction(() =>
            {
                foreach (var param in oldParams)
                {
                    wildActivator.Stop(param);
                }

                foreach (var param in newParams)
                {
                    wildActivator.Start(param);
                }
            });

            return new Tuple<List<ReelActivatorParameters>, AbstractIntervalAction>(newParams, updateWildAction);
        }

        /// <summary>
        /// Yields one cycling-animation parameter for each cell of winLine that lies on an
        /// expanding reel, so a reel with several winning cells gets several. With 5 reels, index 7
        /// is reel 2, row 1. The enumerator is always given wildIcons[0], so wildIcons must not be
        /// empty.
        /// </summary>
        private static List<ReelActivatorParameters> CollectReelActivationParameters(List<List<int>> viewReels,
            Line winLine, IReadOnlyList<int> wildIcons, IWildEnumerator wildEnumerator, List<int> wildReels,
            int reelCount)
        {
            var newParams = new List<ReelActivatorParameters>();

            foreach (var iconIndex in winLine.IconsIndexes)
            {
                var reel = iconIndex%reelCount;
                if (!IsExpandableWild(wildReels, reel))
                {
                    continue;
                }

                var line = iconIndex/reelCount;

                var frameIndex =
                    wildEnumerator.GetIconIndex(wildIcons[0], reel, line, viewReels);
                var position =
                    wildEnumerator.GetIconPosition(wildIcons[0], reel, line, viewReels);

                var activatorParameters = new ReelActivatorParameters(reel, position, frameIndex, WildActivator.CycleAnimation);
                newParams.Add(activatorParameters);
            }

            return newParams;
        }

        /// <summary>
        /// With no win lines the base blink is returned unchanged with an empty list, which empties
        /// the caller's field. Otherwise all win lines become one deduplicated line, and the wild
        /// update runs in parallel with the blink. The blink is wrapped in a TimedAction of the
        /// cycle duration when wild reels exist and that duration is positive.
        /// </summary>
        public static Tuple<List<ReelActivatorParameters>, AbstractIntervalAction> AllLinesBlinkAction(
            AbstractIntervalAction baseAction,
            IEnumerable<ReelActivatorParameters> oldParams,
            List<List<int>> viewReels,
            IReadOnlyCollection<Line> winLines,
            List<int> wildIcons,
            IWildEnumerator wildEnumerator,
            IReelAnimationActivator wildActivator,
            List<int> wildReels,
            int reelCount)
        {
            var newParams = new List<ReelActivatorParameters>();

            if (winLines.Count == 0)
            {
                return new Tuple<List<ReelActivatorParameters>, AbstractIntervalAction>(newParams, baseAction);
            }

            var oneWinLine = new Line
            {
                IconsIndexes = winLines.SelectMany(p => p.IconsIndexes).Distinct().ToList()
            };

            var updateWildAction = UpdateWildAction(oldParams, viewReels, oneWinLine, wildIcons,
                wildEnumerator, wildActivator, wildReels, reelCount);
            var wildDuration = GetDefaultDuration(wildActivator);
            AbstractIntervalAction toExecute = wildReels.Count > 0 && wildDuration > 0
                ? new TimedAction(baseAction, wildDuration)
                : baseAction;
            return new Tuple<List<ReelActivatorParameters>, AbstractIntervalAction>(updateWildAction.Item1,
                new ParallelAction(
                    toExecute,
                    updateWildAction.Item2));
        }

        /// <summary>
        /// Queries the cycle animation's length with reel 0 and -1 for position and frame instead
        /// of a real cell.
        /// </summary>
        private static float GetDefaultDuration(IReelAnimationActivator wildActivator)
        {
            return
                wildActivator.AnimationDuration(new ReelActivatorParameters(0, -1, -1, WildActivator.CycleAnimation));
        }
    }
}
