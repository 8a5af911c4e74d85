/*
 * Decides the stop delay and the anticipation actions for each reel as the reels of game 324 stop.
 * For every anticipation icon, CollectParams recounts how many hits came before this reel and adds
 * the current reel's hit. It then locks the anticipation for that icon once the reels still to
 * come cannot reach its minimum. Hit counts are rebuilt on each call, while AllAttempts, IsLocked
 * and UseAnticipationDelay carry over between calls. Scatter-type icons count any scatter symbol
 * in place of one exact icon.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using BRITEVEX.Machines.Slots.Components.Actions.Stop;

namespace BRITEVEX.Machines.Slots.Games.Game324.Actions
{
    internal class BillionDollarRunSlotStopAction : SlotStopAction
    {
        private readonly List<int> _scatterIcons;

        internal BillionDollarRunSlotStopAction(ReelsEngine.ReelEngine engine, List<List<int>> viewReels, ISpinConfig spinConfig,
            IAnticipationConfig anticipationConfig, IReelSoundModel sounds, IReelAnimationActivator anticipatorActivators, List<int> scatterIcons) 
            : base(engine, viewReels, spinConfig, anticipationConfig, sounds, anticipatorActivators)
        {
            _scatterIcons = scatterIcons;
        }

        /// <summary>
        /// Called once per reel. It returns the delay, whether to show the summary, whether to keep
        /// anticipating, and an action to run when the reel stops.
        /// </summary>
        protected override ReelStopParams CollectParams(int reel)
        {
            AbstractIntervalAction stopAction = new EmptyAction();

            // With anticipation off, every reel gets the plain stop delay and an empty action.
            if (!SpinConfig.UseAnticipation)
            {
                return new ReelStopParams(SpinConfig.SpinStopDelay, stopAction);
            }

            // Holds only the hits from reels before this one. The current reel's hit is added
            // inside the loop below.
            var attempts = CalculateSuccessAnticipatorAttempts(reel);

            // The OR makes the anticipation delay stick: once it turns on, it stays on for the
            // remaining reels.
            UseAnticipationDelay |= DelayStarted(attempts);

            var delay = UseAnticipationDelay ? AnticipationConfig.ContinueDurationAnticipating : SpinConfig.SpinStopDelay;

            var showSummary = false;
            var continueAnticipating = false;
            var actions = new List<AbstractIntervalAction>();

            for (int i = 0; i < AnticipationConfig.AnticipationIcons.Length; i++)
            {
                // AllAttempts counts how many of this icon's anticipation reels have been reached
                // so far, whether or not they hit.
                var isCurrentReel = AnticipationConfig.AnticipationReels[i].Contains(reel);
                if (isCurrentReel)
                    AllAttempts[i]++;

                var iconType = AnticipationConfig.AnticipationIcons[i];
                // For a scatter-type anticipation icon, any scatter symbol on the reel counts as a
                // hit. For other icons, the reel must hold that exact icon.
                var currentIconIsDone = !_scatterIcons.Contains(iconType) ? ViewReels[reel].Contains(AnticipationConfig.AnticipationIcons[i]) : ViewReels[reel].Any(p => _scatterIcons.Contains(p));
                if (currentIconIsDone)
                    attempts[i]++;

                // && binds tighter than ||, so a locked icon always counts as unreachable.
                // Otherwise this is the reels left plus the hits so far, compared against the
                // minimum. For example, with reels {0,2,4} and a minimum of 3, a hit on reel 0 and
                // a miss on reel 2 give 3 - 2 + 1 = 2 < 3, so the icon locks.
                var cantGetTheRequiredNumberOfIcons = IsLocked[i] || isCurrentReel && AnticipationConfig.AnticipationReels[i].Length - AllAttempts[i] + attempts[i] < AnticipationConfig.MinIconsForWin[i];
                // The summary shows when this reel's hit leaves the icon exactly one short of its
                // minimum.
                showSummary |= !cantGetTheRequiredNumberOfIcons && currentIconIsDone && attempts[i] == AnticipationConfig.MinIconsForWin[i] - 1;
                continueAnticipating |= !cantGetTheRequiredNumberOfIcons && currentIconIsDone;

                // The lock is set only once per icon, so its anticipator stop actions are added
                // only on the reel where it first becomes unreachable.
                if (!IsLocked[i] && cantGetTheRequiredNumberOfIcons)
                {
                    IsLocked[i] = true;
                    actions.AddRange(StopAnticipatorForIndex(i, attempts[i]));
                }
            }

            if (actions.Count > 0)
            {
                // The series waits for this reel to stop before the anticipator stop actions run.
                actions.Insert(0, new WaitForReelStop(Engine, reel));
                stopAction = new SeriesAction(actions);
            }

            return new ReelStopParams(delay, showSummary, continueAnticipating, stopAction);
        }

        /// <summary>
        /// Counts the hits for each anticipation icon over reels 0 to reel-1, using only reels
        /// listed for that icon. A scatter-type icon adds every scatter symbol on a reel, so one
        /// reel can add more than one. Any other icon adds at most one per reel.
        /// </summary>
        private int[] CalculateSuccessAnticipatorAttempts(int reel)
        {
            var attempts = new int[AnticipationConfig.AnticipationIcons.Length];
            // When reel is not below the reel count, the loop does not run and every count stays
            // zero.
            for (int i = 0; i < reel && reel < Engine.ReelConfig.ReelCount; i++)
            {
                for (int j = 0; j < AnticipationConfig.AnticipationIcons.Length; j++)
                {
                    var iconType = AnticipationConfig.AnticipationIcons[j];
                    if (AnticipationConfig.AnticipationReels[j].Contains(i))
                    {
                        if (_scatterIcons.Contains(iconType))
                        {
                            attempts[j] += ViewReels[i].Count(p => _scatterIcons.Contains(p));
                        }
                        else if (ViewReels[i].Contains(iconType))
                        {
                            attempts[j]++;
                        }
                    }
                }
            }

            return attempts;
        }
    }
}
