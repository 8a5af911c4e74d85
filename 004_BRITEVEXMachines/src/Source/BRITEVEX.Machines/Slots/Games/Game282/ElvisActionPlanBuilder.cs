/*
 * Builds the action plans for spins and win presentations, adding playlist music control, a custom
 * anticipated reel stop and a big-video super-stack show to RegularWildActionPlanBuilder. Spin
 * start and stop plans start or fade the playlist only while PlayRegularSpinSound is true. The
 * anticipated stop plan is one flat list built reel by reel, in which earlier entries are replaced
 * or inserted into as later reels are examined. Win plans ask the SuperStackDetector for a stack
 * and, when it is valid, show the big video with repeated animations on extra icons before the
 * base line animation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.SDK;
using ReelsEngine;
using ReelsEngine.BaseGame;
using static ReelsEngine.BaseGame.ActionPlans;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using Line = ReelsEngine.BaseGame.ReelNetAPI.Line;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Info;

namespace BRITEVEX.Machines.Slots.Games.Game282
{
    class ElvisActionPlanBuilder : RegularWildActionPlanBuilder
    {
        private readonly IReelAnimationActivator bigVideoActivator;
        private readonly SuperStackDetector stackDetector;
        private readonly ElvisPlaylist playlist;

        /// <summary>
        /// Read when a plan is built, not when it runs, so a change only affects plans built
        /// afterwards; ElvisActionPlanBuilderComponent turns it off during free spins and
        /// autospins.
        /// </summary>
        public bool PlayRegularSpinSound;

        public ElvisActionPlanBuilder(
            ReelEngine engine,
            ILineModel lineModel,
            IReelsLinesObject lineRenderer,
            FastString animationName,
            IReelAnimationActivator anticipatorActivator,
            IReelAnimationActivator wildActivator,
            IReelAnimationActivator featureActivator,
            List<int> wildIcons,
            List<int> scatterIcons,
            IWildEnumerator wildEnumerator,
            IReelAnimationActivator bigVideoActivator,
            SlotParams slotParams,
            ElvisPlaylist playlist)
            : base(
                engine,
                lineModel,
                lineRenderer,
                animationName,
                anticipatorActivator,
                wildActivator,
                featureActivator,
                wildIcons,
                scatterIcons,
                wildEnumerator)
        {
            this.bigVideoActivator = bigVideoActivator;
            this.playlist = playlist;

            PlayRegularSpinSound = true;

            // Looks for a 3 by 3 block within a SlotColumns by SlotRows grid, using the slot's
            // wild icons.
            stackDetector = new SuperStackDetector(
                new Size(3, 3),
                new Size(slotParams.SlotColumns, slotParams.SlotRows),
                slotParams.WildIcons);
        }

        /// <summary>
        /// Leftover anticipator animations are stopped and lines cleared before the music starts
        /// and the reels spin; SpinSpeed is used as the vertical velocity.
        /// </summary>
        public override AbstractIntervalAction BuildStartSpinPlan(ISpinConfig config, IReelSoundModel sounds, IAnticipationConfig anticipatorConfig)
        {
            return new SequenceAction(
                BuildStopAnticipatorAnimations(anticipatorConfig),
                ActionPlans.Line.ClearLines(lineRenderer),
                PlayRegularSpinSound ? playlist.GetPlayAction() : new EmptyAction(),
                Spin.SpinStart(
                    engine,
                    config.SpinStartDelay,
                    new Vector2D(0, config.SpinSpeed),
                    config.AccelerationDuration));
        }

        public override AbstractIntervalAction BuildStopRegularSpinPlan(
            List<List<int>> viewReels,
            ISpinConfig config,
            IReelSoundModel sounds)
        {
            // The playlist fade follows the stop, so it begins only after the regular stop action
            // finishes.
            return new SequenceAction(
                Spin.RegularSpinStop(engine, config.SpinStopDelay, viewReels, sounds),
                PlayRegularSpinSound ? playlist.GetFadeStopAction() : new EmptyAction());
        }

        public override AbstractIntervalAction BuildStopAnticipatedSpinPlan(
            List<List<int>> viewReels,
            IAnticipationConfig config,
            ISpinConfig spinConfig,
            IReelSoundModel sounds)
        {
            // Same shape as the regular stop, but the stop itself comes from
            // GetAnticipationSpinStop.
            var list = new List<AbstractIntervalAction>();
            list.Add(GetAnticipationSpinStop(engine, viewReels, config, spinConfig, anticipatorActivator, sounds));

            if (PlayRegularSpinSound)
            {
                list.Add(playlist.GetFadeStopAction());
            }

            return new SequenceAction(list);
        }

        /// <summary>
        /// Builds a sequence that stops each reel in turn and drives anticipation groups, one per
        /// entry of AnticipationIcons. A reel counts as a hit for a group only if every visible
        /// icon on it equals startIndex.
        /// </summary>
        private AbstractIntervalAction GetAnticipationSpinStop(
            ReelEngine reelEngine,
            List<List<int>> viewReels,
            IAnticipationConfig config,
            ISpinConfig spinConfig,
            IReelAnimationActivator anticipatorActivators,
            IReelSoundModel sounds)
        {
            // Per group: reels of the group seen so far, hits among them, and whether the group
            // has been closed.
            var activatorsCount = new int[config.AnticipationIcons.Length];
            var activatorIgnored = new int[config.AnticipationIcons.Length];
            var activatorStopped = new bool[config.AnticipationIcons.Length];

            var plan = new List<AbstractIntervalAction>();
            var velocity = new Vector2D(0, config.AnticipatedSpinSpeed);

            // Shared by all groups and reels and raised by one on each hit, so the next hit must
            // show the next id; with hits on reels 0 and 1, reel 0 must be all 8 and reel 1 all 9.
            int startIndex = 8;

            // Plays the reel's stop sound whenever the engine raises ReelDirectionChange; it is
            // subscribed as the first step and unsubscribed as the last.
            Action<int> playstop =
                reel =>
                {
                    Evtero.Scene.BaseSoundSceneObject sound = sounds.GetStopReelSound(reel);
                    if (sound != null)
                    {
                        sound.Play();
                    }
                };
            plan.Add(new FuncAction(
                () => reelEngine.ReelDirectionChange += playstop,
                queued: true));

            for (int reel = 0; reel < viewReels.Count; reel++)
            {
                Action startOfAccelerationFeature = null;

                // Index of this reel's delay, kept so the delay can be replaced by a longer one
                // below.
                int timeSchedule = plan.Count;
                var closureReel = reel;
                plan.Add(Delay(spinConfig.SpinStopDelay));
                plan.Add(new FuncAction(
                    () => reelEngine.Stop(closureReel, viewReels[closureReel]),
                    queued: true));

                // Position right after this reel's stop command, where the acceleration sequence
                // is inserted so it comes before the activator steps appended for this reel.
                int sequenceSchedule = plan.Count;

                for (int activator = 0; activator < config.AnticipationIcons.Length; activator++)
                {
                    // Closed groups and reels outside the group's AnticipationReels are skipped.
                    if (activatorStopped[activator]) continue;
                    if (Array.IndexOf(config.AnticipationReels[activator], reel) == -1) continue;

                    Action startActivator = null;

                    var closureActivator = activator;

                    activatorsCount[activator]++;

                    // Checked before this reel is tested, so after hits on two earlier reels every
                    // later reel of the group waits ContinueDurationAnticipating instead of
                    // SpinStopDelay.
                    if (activatorIgnored[closureActivator] >= 2)
                    {
                        plan[timeSchedule] = Delay(config.ContinueDurationAnticipating);
                    }

                    if (viewReels[reel].All(p => p == startIndex))
                    {
                        startIndex++;
                        activatorIgnored[closureActivator]++;

                        // Only on the second hit: after this reel stops, the acceleration sound
                        // plays and every later reel changes to AnticipatedSpinSpeed over
                        // AcceleratedDuration.
                        if (activatorIgnored[closureActivator] == 2)
                        {
                            plan.Insert(sequenceSchedule,
                                new SequenceAction(
                                    Spin.WaitForStopReel(reelEngine, closureReel),
                                    Sounds.Play(sounds.GetReelAccelerationSound()),
                                    new FuncAction(
                                        startOfAccelerationFeature ??
                                        (startOfAccelerationFeature = () =>
                                            {
                                                for (int i = closureReel + 1; i < reelEngine.ReelConfig.ReelCount; i++)
                                                {
                                                    reelEngine.ChangeVelocity(
                                                        reelIndex: i,
                                                        velocity: velocity,
                                                        time: config.AcceleratedDuration);
                                                }
                                            }),
                                        queued: false)));
                        }

                        // Each hit starts the anticipator on this reel and plays its anticipator
                        // sound at the same time.
                        plan.Add(
                            new ParallelAction(
                                new FuncAction(
                                    startActivator ??
                                    (startActivator = () =>
                                            anticipatorActivators.Start(
                                                new ReelActivatorParameters(closureReel, closureActivator, -1, closureActivator))),
                                    queued: true),
                                Sounds.Play(sounds.GetAnticipatorSound(closureReel, closureActivator))));
                    }
                    else if (config.AnticipationReels[activator].Length - activatorsCount[activator] + activatorIgnored[closureActivator] < config.MinIconsForWin[closureActivator])
                    {
                        // A group that never had a hit has nothing to undo, so it is only marked
                        // closed.
                        if (activatorIgnored[closureActivator] != 0)
                        {
                            var isLose = activatorIgnored[activator] < config.MinIconsForWin[closureActivator];

                            plan.Add(Spin.WaitForStopReel(reelEngine, closureReel));
                            plan.Add(Sounds.Stop(sounds.GetReelAccelerationSound()));

                            // After this reel stops, goes over every reel of the group, stopping
                            // the activator when isLose is true and the anticipator sound when it
                            // exists.
                            plan.Add(new FuncAction(
                                () =>
                                    {
                                        for (int i = 0; i < config.AnticipationReels[closureActivator].Length; i++)
                                        {
                                            if (isLose)
                                            {
                                                   anticipatorActivators.Stop(new ReelActivatorParameters(
                                                        config.AnticipationReels[closureActivator][i],
                                                        closureActivator,
                                                        -1,
                                                        closureActivator));
                                            }
                                            Evtero.Scene.BaseSoundSceneObject sound = sounds.GetAnticipatorSound(config.AnticipationReels[closureActivator][i], closureActivator);
                                            if (sound != null)
                                            {
                                                sound.Stop();
                                            }
                                        }
                                    },
                                queued: true));
                        }
                        // Later reels skip this group from now on.
                        activatorStopped[activator] = true;
                    }
                }
            }

            // The acceleration sound and the stop-sound handler are cleared only after the last
            // reel has stopped.
            plan.Add(Spin.WaitForStopReel(reelEngine, reelEngine.ReelConfig.ReelCount - 1));
            plan.Add(Sounds.Stop(sounds.GetReelAccelerationSound()));

            plan.Add(new FuncAction(
                () => reelEngine.ReelDirectionChange -= playstop,
                queued: true));
            return new SequenceAction(plan);
        }

        /// <summary>
        /// Pauses the free-spin music, runs the big video alongside the playlist's stack action,
        /// stops the video, then resumes the music. The empty action lasts as long as the video, so
        /// the parallel step waits at least that long; the video starts on Beginning, so it begins
        /// when this step runs, not when the plan is built.
        /// </summary>
        public override AbstractIntervalAction BuildScatterLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds)
        {
            var bigVideo = new EmptyAction()
                .WithDuration(
                    bigVideoActivator.AnimationDuration(
                        new ReelActivatorParameters(0, 5, 2, 0)));
            bigVideo.Beginning += () => bigVideoActivator.Start(new ReelActivatorParameters(0, 5, 2, 0));

            var stopVideo = new FuncAction(
                () => bigVideoActivator.Stop(new ReelActivatorParameters(0, 5, 2, 0)),
                queued: true);

            return new SequenceAction(
                playlist.GetFreeSpinsPauseAction(),
                new ParallelAction(
                    bigVideo,
                    playlist.GetFreeSpinsStackAction()),
                stopVideo,
                playlist.GetFreeSpinsPlayAction());
        }

        public override AbstractIntervalAction BuildRegularLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            // Without a valid super stack the base animation is returned unchanged; the regular
            // variant does not pause the playlist, unlike the free-spin and autospin ones.
            var superStack = stackDetector.GetSuperStack(viewReels, winLines);

            if (!superStack.IsValid)
            {
                return base.BuildRegularLineAnimation(winLines, viewReels, config, sounds);
            }

            return new SequenceAction(
                GetSuperStackAction(superStack),
                base.BuildRegularLineAnimation(winLines, viewReels, config, sounds));
        }

        public override AbstractIntervalAction BuildFreeSpinsLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            var superStack = stackDetector.GetSuperStack(viewReels, winLines);

            if (!superStack.IsValid)
            {
                return base.BuildFreeSpinsLineAnimation(winLines, viewReels, config, sounds);
            }

            return new SequenceAction(
                playlist.GetFreeSpinsPauseAction(),
                GetSuperStackAction(superStack),
                playlist.GetFreeSpinsPlayAction(),
                base.BuildFreeSpinsLineAnimation(winLines, viewReels, config, sounds));
        }

        public override AbstractIntervalAction BuildAutoSpinsLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            var superStack = stackDetector.GetSuperStack(viewReels, winLines);

            if (!superStack.IsValid)
            {
                return base.BuildAutoSpinsLineAnimation(winLines, viewReels, config, sounds);
            }

            return new SequenceAction(
                playlist.GetFreeSpinsPauseAction(),
                GetSuperStackAction(superStack),
                playlist.GetFreeSpinsPlayAction(),
                base.BuildAutoSpinsLineAnimation(winLines, viewReels, config, sounds));
        }

        /// <summary>
        /// Returns a show step followed by a remove step. The show runs the playlist pause, an
        /// empty action as long as the big video, and "repeated" on each additional icon in
        /// parallel; the video starts on its Beginning. The remove step stops the video and every
        /// "repeated" animation.
        /// </summary>
        private AbstractIntervalAction GetSuperStackAction(SuperStackDescription superStack)
        {
            var shows = new List<AbstractIntervalAction>();

            // The icon id is passed to the activator plus one, so IconId 4 is sent as 5.
            int iconDrawIdWithOffset = superStack.IconId + 1;

            shows.Add(playlist.GetPauseAction());
            shows.Add(new EmptyAction().WithDuration(
                bigVideoActivator.AnimationDuration(
                    new ReelActivatorParameters(superStack.Position.X, superStack.Size.Width, iconDrawIdWithOffset, 0))));

            var removables = new List<AbstractIntervalAction>();

            removables.Add(new FuncAction(
                () => bigVideoActivator.Stop(
                        new ReelActivatorParameters(superStack.Position.X, superStack.Size.Width, iconDrawIdWithOffset, 0)),
                queued: true));

            foreach (var iconInfo in superStack.AdditionalIcons)
            {
                shows.Add(ActionPlans.Line.StartAnimationOnIcon(engine, iconInfo.ReelId, iconInfo.RowId, "repeated"));
                removables.Add(ActionPlans.Line.StopAnimationOnIcon(engine, iconInfo.ReelId, iconInfo.RowId, "repeated"));
            }

            var show = new ParallelAction(shows);

            show.Beginning += () =>
                bigVideoActivator.Start(
                    new ReelActivatorParameters(superStack.Position.X, superStack.Size.Width, iconDrawIdWithOffset, 0));

            var remove = new ParallelAction(removables);

            return new SequenceAction(
                show,
                remove);
        }
    }
}
