/*
 * Plans how each reel stops when anticipation icons are grouped through a table of pairs.
 * CollectParams is called once per reel and adds to attempt and success counts per mapped group.
 * From those counts it decides whether to show an anticipator, blink the stopped bonus icon or
 * flag the last reel, and it queues anticipator shutdowns once a group can no longer win.
 * CreateReelStopAction turns those parameters into a single-reel stop followed by the blink from
 * GelReelBlinkAction. AllAttempts, IsLocked and UseAnticipationDelay carry over between calls, so
 * results depend on collecting reels in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Components.Actions.Stop
{
    internal class MappedBonusBlinkSlotStopAction : BonusBlinkSlotStopAction
    {
        /// <summary>
        /// Item1 holds an icon id that is compared with the icons on a reel, and Item2 holds a
        /// group index. CollectParams reads entry i for anticipation icon i, so this array needs at
        /// least as many entries as AnticipationIcons.
        /// </summary>
        private readonly Tuple<int, int>[] _anticipatorsMapping;

        public MappedBonusBlinkSlotStopAction(
            ReelEngine engine,
            List<List<int>> viewReels,
            ISpinConfig spinConfig,
            IAnticipationConfig anticipationConfig,
            IReelSoundModel sounds,
            IReelAnimationActivator anticipatorActivators,
            IEnumerable<int> bonusIcons,
            Tuple<int, int>[] anticipatorsMapping)
            : base(engine, viewReels, spinConfig, anticipationConfig, sounds, anticipatorActivators, bonusIcons)
        {
            _anticipatorsMapping = anticipatorsMapping;
        }

        protected override AbstractIntervalAction CreateReelStopAction(int reel, ReelStopParams parameters)
        {
            // The parameters must come from this class's CollectParams; any other ReelStopParams
            // type makes this cast throw.
            var mappedBonusBlinkParams = (MappedBonusBlinkReelStopParams)parameters;
            var breakImmediately = mappedBonusBlinkParams.BreakImmediately;

            var delayAction =
                new MappedBonusBlinkSingleReelStopAction(Engine, reel, ViewReels[reel], parameters.Delay,
                    parameters.ShowAnticipator, AnticipationConfig, parameters.AddAccelerationFromNextReel, Sounds,
                    AnticipatorActivators, SpinConfig.SpinSpeed, breakImmediately);

            var blinkAction = GelReelBlinkAction(reel, parameters);

            return new SeriesAction(delayAction, blinkAction);
        }

        protected override AbstractIntervalAction GelReelBlinkAction(int reel, ReelStopParams parameters)
        {
            AbstractIntervalAction blinkAction = new EmptyIntervalAction();

            if (!parameters.ShowAnticipator)
            {
                return blinkAction;
            }

            var bonus = GetBonusOnReel(reel);

            if (bonus >= 0 && ViewReels[reel].Contains(bonus))
            {
                // The icon blinks only when its first child is a ControlNode; otherwise the empty
                // action is kept.
                var iconSceneObject = Engine.IconModel.Icon(reel, bonus, false).Children[0] as ControlNode;
                if (iconSceneObject != null)
                {
                    AffectedIcons.Add(iconSceneObject);
                    blinkAction = new SeriesAction(
                        GetIconBlinkAction(iconSceneObject));
                }
            }

            return blinkAction;
        }

        protected static AbstractIntervalAction GetIconBlinkAction(ControlNode iconSceneObject)
        {
            // Puts the node into its default state, plays the twink state until it finishes, then
            // returns the node to default.
            return new SeriesAction(
                iconSceneObject.ChangeState("default"),
                iconSceneObject.ChangeStateAndWait("twink"),
                iconSceneObject.ChangeState("default"));
        }

        protected virtual int GetBonusOnReel(int reel)
        {
            foreach (var viewIcon in ViewReels[reel])
            {
                if (BonusIcons.Contains(viewIcon))
                {
                    return viewIcon;
                }
            }

            return -1;
        }

        protected override ReelStopParams CollectParams(int reel)
        {
            AbstractIntervalAction animation = new EmptyIntervalAction();

            // Anticipation is off
            if (!SpinConfig.UseAnticipation)
            {
                // With anticipation off, the reel stops after the plain delay, BreakImmediately is
                // false and no anticipator work is queued.
                return new MappedBonusBlinkReelStopParams(SpinConfig.SpinStopDelay, false, animation);
            }

            var successAttempts = CalculateSuccessAttempts(reel);

            // Reel delay Started?
            if (!UseAnticipationDelay)
            {
                // Here the flag is only ORed in, so once DelayStarted reports true it stays set
                // for the reels that follow and they use the anticipation delay.
                UseAnticipationDelay |= DelayStarted(successAttempts);
            }

            var delay = UseAnticipationDelay ? AnticipationConfig.ContinueDurationAnticipating : SpinConfig.SpinStopDelay;
            var showAnticipator = false;
            var showTwinkIcon = false;
            var actions = new List<AbstractIntervalAction>();
            // This is false on the last reel. That blocks the anticipator and twink flags and
            // enables the jagpotWin check instead.
            var nextReelExit = reel < ViewReels.Count - 1;
            var jagpotWin = false;

            for (var index = 0; index < AnticipationConfig.AnticipationIcons.Length; index++)
            {
                //collect success attempts
                var m = _anticipatorsMapping[index].Item2;

                var anyUsedOnThisReel = AnticipationConfig.AnticipationReels[index].Contains(reel);

                if (anyUsedOnThisReel)
                {
                    AllAttempts[m]++;
                }

                var idx = index;

                var success = false;

                // Collects the icons whose mapping entry points at this index; the reel counts as
                // a success if it shows any of them.
                var iconIndexOnCurrentReel = _anticipatorsMapping
                                                .Where(t => t.Item2 == idx)
                                                .Select(t => t.Item1)
                                                .ToArray();

                foreach (var icon in ViewReels[reel])
                {
                    if (Array.IndexOf(iconIndexOnCurrentReel, icon) >= 0)
                    {
                        success = true;
                        break;
                    }
                }

                if (success)
                {
                    successAttempts[m]++;
                }

                // A group is cancelled when it is locked, or when its remaining reels plus its
                // successes cannot reach MinIconsForWin. For example, with 5 reels, 3 attempts, 1
                // success and a minimum of 3, 5 - 3 + 1 = 3 keeps the group alive, but 0 successes
                // gives 2 and cancels it.
                var anticipationCanceled =
                    IsLocked[m] ||
                    (anyUsedOnThisReel && AnticipationConfig.AnticipationReels[m].Length - AllAttempts[m] + successAttempts[m] < AnticipationConfig.MinIconsForWin[m]);

                if (!showAnticipator)
                {
                    // The anticipator shows when a live group reaches one short of its minimum on
                    // this reel and another reel still follows.
                    showAnticipator |= !anticipationCanceled && success && successAttempts[m] == AnticipationConfig.MinIconsForWin[m] - 1 && nextReelExit;
                }

                if (!showTwinkIcon)
                {
                    showTwinkIcon |= !anticipationCanceled && success && nextReelExit;
                }

                if (!jagpotWin)
                {
                    // On the last reel, this flags the case where the number of reels showing the
                    // icon is exactly one below the group's minimum.
                    jagpotWin |= !nextReelExit && ViewReels.Count(r => r.Contains(AnticipationConfig.AnticipationIcons[index])) == AnticipationConfig.MinIconsForWin[m] - 1;
                }

                // IsLocked makes the shutdown happen once per group: later reels see the lock,
                // stay cancelled and queue nothing more.
                if (!IsLocked[m] && anticipationCanceled)
                {
                    // Stop current anticipator.
                    IsLocked[m] = true;

                    actions.AddRange(StopAnticipatorForIndex(index, successAttempts[m]));
                }
            }

            if (actions.Count > 0)
            {
                // Putting the wait first makes the shutdown actions run only after this reel has
                // stopped.
                actions.Insert(0, new WaitForReelStop(Engine, reel));
                animation = new SeriesAction(actions);
            }

            // The arguments land by position: showAnticipator becomes the accelerate flag,
            // showTwinkIcon becomes ShowAnticipator (which GelReelBlinkAction checks), and
            // jagpotWin becomes BreakImmediately.
            return new MappedBonusBlinkReelStopParams(delay, showAnticipator, showTwinkIcon, jagpotWin, animation);
        }

        protected class MappedBonusBlinkReelStopParams : ReelStopParams
        {
            public bool BreakImmediately { get; private set; }

            public MappedBonusBlinkReelStopParams(int delay, bool breakImmediately, AbstractIntervalAction disableAction) : base(delay, disableAction)
            {
                BreakImmediately = breakImmediately;
            }

            public MappedBonusBlinkReelStopParams(int delay, bool accelerate, bool showAnticipator, bool breakImmediately, AbstractIntervalAction disableAction) : base(delay, accelerate, showAnticipator, disableAction)
            {
                BreakImmediately = breakImmediately;
            }
        }
    }
}
