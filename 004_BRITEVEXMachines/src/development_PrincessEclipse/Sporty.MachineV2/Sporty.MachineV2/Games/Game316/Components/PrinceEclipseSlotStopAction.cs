/*
 * Decides, reel by reel as the slot stops, how long each reel waits and whether anticipation is
 * shown or ended. For a reel, it counts each anticipation icon on earlier eligible reels and adds
 * the count on this reel. It then compares that total plus the positions left on later reels with
 * the minimum needed for a win. Once a win for an icon can no longer be reached, that icon is
 * locked; if its anticipator was shown, its stop actions run after the reel stops.
 * UseAnticipationDelay, the locks and the shown flags persist across calls, so each result depends
 * on earlier reels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using BRITEVEX.Machines.Slots.Components.Actions.NoWinLines.Animations;
using BRITEVEX.Machines.Slots.Components.Actions.Stop;

namespace BRITEVEX.Machines.Slots.Games.Game316
{
    internal class PrinceEclipseSlotStopAction : SlotStopAction
    {
        /// <summary>
        /// Position count of each reel, indexed by reel and summed by IconsLeft.
        /// </summary>
        private readonly int[] _reelConfig;
        private readonly bool[] _anticipatorWasShown;
        private bool _wasAccelerated;

        internal PrinceEclipseSlotStopAction(ReelEngine engine, List<List<int>> viewReels, ISpinConfig spinConfig,
            IAnticipationConfig anticipationConfig, IReelSoundModel sounds, IReelAnimationActivator anticipatorActivators, int[] reelConfig)
            : base(engine, viewReels, spinConfig, anticipationConfig, sounds, anticipatorActivators)
        {
            _reelConfig = reelConfig;
            // One flag per anticipation icon, set once that icon's anticipator has been shown and
            // never cleared.
            _anticipatorWasShown = new bool[AnticipationConfig.AnticipationIcons.Length];
        }

        protected override ReelStopParams CollectParams(int reel)
        {
            AbstractIntervalAction e = new EmptyAction();
            
            if (!SpinConfig.UseAnticipation)
                return new ReelStopParams(SpinConfig.SpinStopDelay, e);

            var successAttempts = CalculateSuccessAnticipatorAttempts(reel);
            // This latches: once any reel starts the anticipation delay, every later reel keeps
            // the longer ContinueDurationAnticipating delay. DelayStarted sees counts from earlier
            // reels only, not from this reel.
            UseAnticipationDelay = UseAnticipationDelay || DelayStarted(reel, successAttempts);
            int delay = UseAnticipationDelay ? AnticipationConfig.ContinueDurationAnticipating : SpinConfig.SpinStopDelay;

            var wasAccelerated = false;
            var wasAnticipated = false;
            var actions = new List<AbstractIntervalAction>();
            for (int index = 0; index < AnticipationConfig.AnticipationIcons.Length; index++)
            {
                bool contains = AnticipationConfig.AnticipationReels[index].Contains(reel) &&
                                ViewReels[reel].Contains(AnticipationConfig.AnticipationIcons[index]);
                if (contains)
                    successAttempts[index] += ViewReels[reel].Count(p => p == AnticipationConfig.AnticipationIcons[index]);

                // An icon counts as hopeless when it is locked, or when it cannot reach the
                // minimum even if every remaining position held it. With heights {3,4,4,4,3}, one
                // icon found by reel 2 and a minimum of 3, the check is 1 + 7 = 8, so a win is
                // still reachable.
                bool notEnoughAttempts = IsLocked[index] || successAttempts[index] + IconsLeft(reel) < AnticipationConfig.MinIconsForWin[index];
                wasAccelerated = wasAccelerated || (!_wasAccelerated && !notEnoughAttempts && successAttempts[index] > 0);
                _wasAccelerated = wasAccelerated;
                
                wasAnticipated = wasAnticipated || (!notEnoughAttempts && contains);
                // Because wasAnticipated accumulates across the loop, an icon index later in the
                // array is also marked shown once an earlier index anticipated on this reel.
                _anticipatorWasShown[index] |= wasAnticipated;

                if (!IsLocked[index] && notEnoughAttempts)
                {
                    IsLocked[index] = true;
                    if (_anticipatorWasShown[index])
                        actions.AddRange(StopAnticipatorForIndex(index, successAttempts[index]));
                }
            }
            if (actions.Count > 0)
            {
                // The anticipator stop actions wait for this reel to stop first.
                actions.Insert(0, new WaitForReelStop(Engine, reel));
                e = new SeriesAction(actions);
            }

            return new ReelStopParams(delay, wasAccelerated, wasAnticipated, e);
        }

        private bool DelayStarted(int reel, IReadOnlyDictionary<int, int> successAttempts)
        {
            for (int i = 0; i < AnticipationConfig.AnticipationIcons.Length; i++)
            {
                int totalSuccessCount = successAttempts.Sum(pair => pair.Value);
                int iconsLeft = IconsLeft(reel);
                if (totalSuccessCount > 0 && totalSuccessCount + iconsLeft >= AnticipationConfig.MinIconsForWin[i])
                    return true;
            }
            return false;
        }

        private int IconsLeft(int reel)
        {
            int iconsLeft = 0;
            for (int r = reel + 1; r < _reelConfig.Length; r++)
                iconsLeft += _reelConfig[r];
            return iconsLeft;
        }

        private Dictionary<int, int> CalculateSuccessAnticipatorAttempts(int reel)
        {
            var result = new Dictionary<int, int>();
            for (int iconIndex = 0; iconIndex < AnticipationConfig.AnticipationIcons.Length; ++iconIndex)
            {
                result[iconIndex] = 0;
                for (int r = 0; r < reel && reel < Engine.ReelConfig.ReelCount; r++)
                {
                    if (AnticipationConfig.AnticipationReels[iconIndex].Contains(r))
                        result[iconIndex] += ViewReels[r].Count(p => p == AnticipationConfig.AnticipationIcons[iconIndex]);
                }
            }
            return result;
        }
    }
}
