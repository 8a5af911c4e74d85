/*
 * Builds each reel's stop parameters for a spin, with anticipation tuned for the promotion
 * scatter. For the anticipation index whose icon is that scatter, scatters are counted per reel
 * from the view reels, and anticipation continues once an earlier reel already had one. It is
 * cancelled on every reel when the last anticipation reel is reached short of the minimum. Other
 * indices use the base class checks and lock after their first stop. Collected cancel actions run
 * only after the reel itself has stopped.
 */
namespace BRITEVEX.Machines.Slots.Components.Promotions.StackedScatter
{
    using System.Collections.Generic;
    using System.Linq;

    using BaseGame.Config;

    using Evtero.Actions;
    using Evtero.Actions.Interval;
    using AbstractIntervalAction = Evtero.Actions.AbstractIntervalAction;

    using ReelsEngine;

    using Slots.Components.Actions.Stop;

    internal class StackedScatterPromoSlotStopAction : SlotStopAction
    {
        private readonly int _scatterId;

        public StackedScatterPromoSlotStopAction(int scatterId, ReelsEngine.ReelEngine engine, List<List<int>> viewReels, ISpinConfig spinConfig, IAnticipationConfig anticipationConfig, IReelSoundModel sounds, IReelAnimationActivator anticipatorActivators)
            : base(engine, viewReels, spinConfig, anticipationConfig, sounds, anticipatorActivators)
        {
            _scatterId = scatterId;
        }

        protected override ReelStopParams CollectParams(int reel)
        {
            // With anticipation off, every reel uses the plain stop delay and does nothing extra.
            if (!SpinConfig.UseAnticipation)
            {
                return new ReelStopParams(SpinConfig.SpinStopDelay, new EmptyIntervalAction(0));
            }

            int[] attempts = CalculateSuccessAttempts(reel);

            // The OR keeps the longer anticipation delay for every later reel once it has started.
            UseAnticipationDelay |= DelayStarted(attempts);

            int delayDuration = UseAnticipationDelay
                ? AnticipationConfig.ContinueDurationAnticipating
                : SpinConfig.SpinStopDelay;

            bool gameStopAnticipation = false;
            bool sounding = false;
            List<AbstractIntervalAction> disableActions = new List<AbstractIntervalAction>();
            for (int index = 0; index < AnticipationConfig.AnticipationIcons.Length; index++)
            {
                if (_scatterId == AnticipationConfig.AnticipationIcons[index])
                {
                    var matchCount = ViewReels[reel].Count(icon => icon == _scatterId);

                    if (matchCount > 0)
                    {
                        sounding = true;
                        // With 2 scatters on reel 0, the count goes from 0 to 2 and this is false;
                        // 1 more on reel 1 finds 2 and sets it true, making the count 3.
                        gameStopAnticipation = AllAttempts[index] > 0;
                        AllAttempts[index] += matchCount;
                    }

                    int[] lastReels = AnticipationConfig.AnticipationReels[index];
                    // With anticipation reels {1, 2, 3, 4} and a minimum of 3, stopping reel 4 at
                    // a count of 2 clears both flags and cancels this index.
                    if (reel == lastReels[lastReels.Length - 1] && AllAttempts[index] < AnticipationConfig.MinIconsForWin[index])
                    {
                        sounding = false;
                        gameStopAnticipation = false;
                        disableActions.Add(StopAnticipations(index));
                    }
                }
                else
                {
                    bool stopAnticipatorByCondition = CollectAnticipationParams(reel, index, attempts, ref gameStopAnticipation, ref sounding);

                    // IsLocked lets each index be stopped only once per action.
                    if (!IsLocked[index] & stopAnticipatorByCondition)
                    {
                        IsLocked[index] = true;
                        disableActions.AddRange(StopAnticipatorForIndex(index, attempts[index]));
                    }
                }
            }

            return new ReelStopParams(delayDuration, gameStopAnticipation, sounding, GetDisableAction(reel, disableActions));
        }

        private AbstractIntervalAction GetDisableAction(int reel, List<AbstractIntervalAction> disableActions)
        {
            if (disableActions.Count > 0)
            {
                // Put first so the cancels wait for this reel to stop; the passed list itself is
                // changed.
                disableActions.Insert(0, new WaitForReelStop(Engine, reel));
                return new SeriesAction(disableActions);
            }

            return new EmptyIntervalAction(0);
        }

        private AbstractIntervalAction StopAnticipations(int index)
        {
            return new FuncIntervalAction(() =>
            {
                for (int reel = 0; reel < Engine.ReelConfig.ReelCount; reel++)
                {
                    AnticipatorActivators.Stop(new ReelActivatorParameters(reel, index, -1, index));
                }
            }, true);
        }
    }
}
