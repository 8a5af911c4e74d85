/*
 * Turns snowball wild cells in a spin result into a timed animation. Lucy plays her show state, a
 * snowball per cell shows, a sticky wild entity appears in that cell, and a throw sound plays.
 * Building the plan also rewrites viewReels in place: each snowball wild becomes a random icon
 * from the spun reel, or the sticky wild, and in free spins some icons are remapped. It also
 * subscribes a one-time SlotsStoped handler that sets the stopped entities to the sticky wild and
 * then removes the sticky entities. StopWildAnimation removes those entities at the next spin
 * start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.Components;
using ReelsEngine.ReelsDesign;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Games.Common.StickyIcons;
using BRITEVEX.Machines.Slots.Info;

namespace BRITEVEX.Machines.Slots.Games.Game321
{
    class AllStarsChristmasSnowballAnimationActivator
    {
        /// <summary>
        /// Scene objects "snowball_0" up to "snowball_14" are looked up, so GetSnowballIndex must
        /// stay below this count.
        /// </summary>
        private const int SnowballCount = 15;
        private const string ShowState = "show";
        private const string DefaultState = "default";

        private readonly MachinesEventAggregator _eventAggregator;
        private readonly SlotParams _slotParams;
        private readonly ReelEngine _engine;
        private readonly SceneObject _lucy;
        private readonly BaseSoundSceneObject _ballThrowSound;
        private readonly List<SceneObject> _snowballs = new List<SceneObject>();
        private readonly SlotStateProvider _slotState;

        private readonly Random _random = new Random();

        /// <summary>
        /// Used only during free spins: icons 3–6 are rewritten to 19–22 in the view reels.
        /// </summary>
        private readonly Dictionary<int, int> _replaceIconMap = new Dictionary<int, int>
        {
            { 3, 19 },
            { 4, 20 },
            { 5, 21 },
            { 6, 22 }            
        };

        public AllStarsChristmasSnowballAnimationActivator(
            GameEnvironment gameEnvironment,
            MachinesEventAggregator eventAggregator,
            SlotParams slotParams)
        {
            _eventAggregator = eventAggregator;
            _slotParams = slotParams;

            _engine = gameEnvironment.ReelEngine;
            _slotState = gameEnvironment.SlotState;
            _lucy = gameEnvironment.RootScene.FindById<SceneObject>("lucy");
            _ballThrowSound = gameEnvironment.RootScene.FindById<SceneObject>("ball_throw").GetFirstChild<BaseSoundSceneObject>();
            
            for (var i = 0; i < SnowballCount; i++)
            {
                _snowballs.Add(gameEnvironment.RootScene.FindById<SceneObject>(string.Format("snowball_{0}", i)));
            }
        }

        private int GetSnowballIndex(int reel, int line)
        {
            return reel + line * _slotParams.SlotColumns;
        }

        /// <summary>
        /// Durations given to WithDuration: the wait after Lucy's show event, the hold after each
        /// sticky wild appears, and the delay before the throw sound plays.
        /// </summary>
        private const float LucyhDuration = 950f;
        private const float IconDuration = 2000f;
        private const int BallThrowDelay = 200;

        public AbstractIntervalAction ActivateWildAnimation(List<List<int>> viewReels, List<List<int>> spinedReels)
        {
            var actions = new List<AbstractIntervalAction>();
            var entitiesPosition = new List<Tuple<int, int>>();

            for (var reel = 0; reel < viewReels.Count; reel++)
            {
                var reelViewReels = viewReels[reel];

                for (var line = 0; line < reelViewReels.Count; line++)
                {
                    var value = reelViewReels[line];

                    if (AllStarsChristmasConstants.SnowballWilds.Contains(value))
                    {
                        // Cells that already have a sticky wild entity get no new animation, and
                        // their position is not recorded for the stop handler.
                        var isStickyIconCreated = _engine.GetStickyIconEntity(reel, line, AllStarsChristmasConstants.StickyWildIndex) != null;

                        if (isStickyIconCreated)
                        {
                            continue;
                        }

                        // Copies the loop variables so that each deferred FuncAction uses this
                        // cell's values. A closure over the shared for-loop variables would
                        // otherwise see their final values.
                        var currentReel = reel;
                        var currentLine = line;
                        var snowballIndex = GetSnowballIndex(currentReel, currentLine);

                        var actionsQueue = new SequenceAction(
                            new FuncAction(() => _snowballs[snowballIndex].PostStateMachineEvent(ShowState)),
                            new EmptyAction().WithDuration(_snowballs[snowballIndex].FindStateDuration(ShowState)),
                            new FuncAction(() =>
                            {
                                var stickyWildEntity = _engine.CreateStickyIconEntity(currentReel, currentLine,
                                    AllStarsChristmasConstants.StickyWildIndex);
                                _engine.StartAnimation(stickyWildEntity, string.Empty);
                            }),
                            new FuncAction(() => _snowballs[snowballIndex].PostStateMachineEvent(DefaultState)),
                            new EmptyAction().WithDuration(IconDuration));

                        actions.Add(actionsQueue);

                        entitiesPosition.Add(Tuple.Create(reel, line));
                    }
                }
            }

            // These side effects happen while the plan is built, before any action runs.
            // ReplaceWildIcons runs before ReplaceIcons, so in free spins a snowball replaced by
            // random icon 4 ends up as 20.
            if (actions.Any())
            {
                OnSlotStoppedOnceSubscribe(entitiesPosition);
                ReplaceWildIcons(viewReels, spinedReels);
                ReplaceIcons(viewReels);

                // The snowball sequences all run in parallel with a branch that starts the throw
                // sound after BallThrowDelay. The bottom panel stays disabled from the start of
                // the plan until Lucy returns to her default state.
                return new SequenceAction(
                    new FuncAction(() => _eventAggregator.DisableBottomPanel.OnNext(Unit.Nothing)),
                    new FuncAction(() => _lucy.PostStateMachineEvent(ShowState)),
                    new FuncAction(() => _ballThrowSound.Stop()),
                    new EmptyAction().WithDuration(LucyhDuration),
                    new ParallelAction(
                        new ParallelAction(actions),
                        new SequenceAction(
                            new EmptyAction().WithDuration(BallThrowDelay),
                            new FuncAction(() => _ballThrowSound.Play()))),
                    new FuncAction(() => _lucy.PostStateMachineEvent(DefaultState)),
                    new FuncAction(() => _eventAggregator.EnableBottomPanel.OnNext(Unit.Nothing)));
            }

            // With no new snowball cells, nothing is subscribed or rewritten, and an empty action
            // is returned.
            return new EmptyAction();
        }

        private void ReplaceIcons(List<List<int>> viewReels)
        {
            // Outside free spins the view reels are left unchanged.
            if (!_slotState.IsFreespins)
            {
                return;
            }

            for (var reelIndex = 0; reelIndex < viewReels.Count; reelIndex++)
            {
                var reel = viewReels[reelIndex];
                for (var iconIndex = 0; iconIndex < reel.Count; iconIndex++)
                {
                    var icon = reel[iconIndex];
                    if (_replaceIconMap.ContainsKey(icon))
                    {
                        reel[iconIndex] = _replaceIconMap[icon];
                    }
                }
            }
        }

        /// <summary>
        /// The handler is declared as null first so the lambda can refer to itself and unsubscribe,
        /// which makes it fire only on the next SlotsStoped.
        /// </summary>
        private void OnSlotStoppedOnceSubscribe(IEnumerable<Tuple<int, int>> entitiesPosition)
        {
            var drawableIndex = _engine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);

            Action onSlotStoped = null;
            onSlotStoped = () =>
            {
                foreach (var pos in entitiesPosition)
                {
                    // Stopped entities are given the sticky wild drawable before the sticky
                    // entities are removed, so the wild stays visible as a normal icon.
                    _engine.GetStopedEntity(pos.Item1, pos.Item2).Set(drawableIndex, AllStarsChristmasConstants.StickyWildIndex);
                }

                _engine.StopAllAnimations();
                _engine.EntitiesEngine.RemoveAllStickyIconEntities();
                _engine.SlotsStoped -= onSlotStoped;
            };

            _engine.SlotsStoped += onSlotStoped;
        }

        /// <summary>
        /// Removal is deferred until the returned action runs.
        /// </summary>
        public AbstractIntervalAction StopWildAnimation()
        {
            return new FuncAction(() => _engine.EntitiesEngine.RemoveAllStickyIconEntities());
        }

        private void ReplaceWildIcons(List<List<int>> viewReels, List<List<int>> spinedReels)
        {
            // Without spun reels, snowball wild IDs stay in viewReels.
            if (spinedReels == null)
            {
                return;
            }
            
            for (var reelIndex = 0; reelIndex < viewReels.Count; reelIndex++)
            {
                var reel = viewReels[reelIndex];
                for (var lineIndex = 0; lineIndex < reel.Count; lineIndex++)
                {
                    var icon = reel[lineIndex];
                    if (AllStarsChristmasConstants.SnowballWilds.Contains(icon))
                    {
                        var randomIcon = GetRandomIcon(spinedReels, reelIndex);
                        // A random icon that is a wild or scatter is not used; the sticky wild ID
                        // goes in instead. For example, drawing a scatter gives 23.
                        var newIcon = !_slotParams.WildIcons.Contains(randomIcon) && !_slotParams.ScatterIcons.Contains(randomIcon)
                            ? randomIcon
                            : AllStarsChristmasConstants.StickyWildIndex;

                        reel[lineIndex] = newIcon;
                    }
                }
            }
        }

        private int GetRandomIcon(List<List<int>> spinedReels, int reel)
        {
            var reelIcons = spinedReels[reel];

            // Picks a uniform index in [0, count) of that reel's spun icons.
            var randomIndex = _random.Next(reelIcons.Count());
            return reelIcons[randomIndex];
        }
    }
}
