/*
 * Builds the win-presentation action sequences for this slot by wrapping the shared wild plan
 * builder with two extra steps. In free spins, each newly landed appear-type sticky wild plays its
 * appear animation and is then swapped for its static sticky icon. In regular, auto and scatter
 * spins, when the sunshine wild sits on the last reel, a sunshine object flies from a scene
 * placeholder to that icon, and the sunshine-wild icons on the reels animate. After that, the reel
 * view is rewritten to the mapped icons and the segmented icons are force-updated. The extra step
 * always runs before the base animation, and the base builder sees the remapped reels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using Evtero.Scene;
using MinigameEngine.Infrastructure.Executor.CustomAction;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Common.StickyIcons;
using BaseWildActionPlanBuilder = BRITEVEX.Machines.Slots.Games.Common.RegularWildActionPlanBuilder;
using AbstractState = Evtero.States.AbstractState;
using Line = ReelsEngine.BaseGame.ReelNetAPI.Line;

// ReSharper disable once CheckNamespace
namespace BRITEVEX.Machines.Slots.Games.Game313
{
    using ReelsEngine.BaseGame.Config;

    internal class WildSeasonsActionPlanBuilder : BaseWildActionPlanBuilder
    {
        /// <summary>
        /// Rows a long icon spans. When a partly visible long icon touches the top row, this is
        /// subtracted from its visible run length to get the row passed to the icon animation.
        /// </summary>
        private const int LongIconLength = 4;
        /// <summary>
        /// Pause after each newly stuck wild in free spins. It is skipped when restoring.
        /// </summary>
        private const int AfterAppearDelay = 1500;

        /// <summary>
        /// Scene id of the placeholder that the sunshine object is attached to, followed by the
        /// three state-machine events that drive it, in order: show, fade, shine.
        /// </summary>
        private const string ShineHolderName = "shineHolder";
        private const string ShowStateName = "show";
        private const string FadeStateName = "fade";
        private const string ShineStateName = "shine";

        /// <summary>
        /// Plays and stops the per-cell sticky icon animations used in free spins.
        /// </summary>
        private readonly StickyIconsAnimator _wildAnimator;

        private readonly MachinesEventAggregator _aggregator;
        private readonly SceneObject _rootScene;
        private readonly IResourceManager _resourceManager;
        /// <summary>
        /// Played at most once per free-spins wild build, however many wilds stick.
        /// </summary>
        private readonly BaseSoundSceneObject _stickyWildSound;

        /// <summary>
        /// Segmented icon ids built in the constructor and passed together to the force update
        /// after the sunshine step.
        /// </summary>
        private readonly List<int> _segmentedLongIcons;
        private readonly List<int> _segmentedWildIcons;
        /// <summary>
        /// First configured wild icon. Its presence on the last reel triggers the sunshine step.
        /// </summary>
        private readonly int _sunshineWildIndex;
        private readonly int _lastReelIndex;

        /// <summary>
        /// Appear-animation icon drawn for each sticky wild that lands in free spins.
        /// </summary>
        private readonly Dictionary<int, int> _appearStickyWildsMap = new Dictionary<int, int>
        {
            { 13, 21 }, { 14, 22 }, { 15, 23 }, { 16, 24 },
        };

        /// <summary>
        /// Static icon that replaces the appear animation once it finishes, keyed by the same
        /// landed icon.
        /// </summary>
        private readonly Dictionary<int, int> _staticStickyWildsMap = new Dictionary<int, int>
        {
            { 13, 25 }, { 14, 26 }, { 15, 27 }, { 16, 28 },
        };

        /// <summary>
        /// Maps sunshine-wild icons to the icons they become after the sunshine step. It is also
        /// the source of the segmented id lists.
        /// </summary>
        private readonly Dictionary<int, int> _sunshineWildsMap = new Dictionary<int, int>
        {
            { 17, 29 }, { 18, 30 }, { 19, 31 }, { 20, 32 },
        };

        public WildSeasonsActionPlanBuilder(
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
            MachinesEventAggregator aggregator,
            SceneObject rootScene,
            IResourceManager resourceManager,
            SceneObject sounds,
            int lineCount) 
            : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator)
        {
            _aggregator = aggregator;
            _rootScene = rootScene;
            _resourceManager = resourceManager;
            // First() throws if the sticky_wild_sound object holds no sound component. Loop is
            // cleared so each Play runs once.
            _stickyWildSound = sounds.BFSearch<SceneObject>((FastString)"sticky_wild_sound").FindByType<BaseSoundSceneObject>().First();
            _stickyWildSound.Loop = false;
            // Index of the last reel, where the sunshine wild is searched for and where the
            // sunshine object flies.
            _lastReelIndex = engine.ReelConfig.ReelCount - 1;
            _sunshineWildIndex = wildIcons.First();
            _wildAnimator = new StickyIconsAnimator(engine, null);
            _segmentedLongIcons = new List<int>();
            _segmentedWildIcons = new List<int>();
            // Each map pair yields lineCount ids on each side. With lineCount 4, key 17 gives 1701
            // to 1704 and value 29 gives 2901 to 2904, so the two lists stay index-aligned.
            foreach (var pair in _sunshineWildsMap)
            {
                for (var i = 1; i <= lineCount; i++)
                {
                    _segmentedLongIcons.Add(pair.Key * 100 + i);
                    _segmentedWildIcons.Add(pair.Value * 100 + i);
                }
            }
        }

        /// <summary>
        /// Free spins always prepend the sticky-wild step. That step reads the reels but does not
        /// remap them.
        /// </summary>
        public override AbstractIntervalAction BuildFreeSpinsLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            return new SequenceAction(
                BuildFreeSpinsWildAnimation(viewReels, false),
                base.BuildFreeSpinsLineAnimation(winLines, viewReels, config, sounds));
        }

        public override AbstractIntervalAction BuildAutoSpinsLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            // If any win line has LineIndex 0, the base animation runs alone, without the sunshine
            // step.
            if (!winLines.All(l => l.LineIndex != 0))
            {
                return base.BuildAutoSpinsLineAnimation(winLines, viewReels, config, sounds);
            }

            // Arguments are evaluated left to right, so the ref call rewrites viewReels before the
            // base builder receives them.
            return new SequenceAction(
                BuildRegularSpinWildAnimation(ref viewReels),
                base.BuildAutoSpinsLineAnimation(winLines, viewReels, config, sounds));
        }

        public override AbstractIntervalAction BuildRegularLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            if (!winLines.All(l => l.LineIndex != 0))
            {
                return base.BuildRegularLineAnimation(winLines, viewReels, config, sounds);
            }
            
            return new SequenceAction(
                BuildRegularSpinWildAnimation(ref viewReels), 
                base.BuildRegularLineAnimation(winLines, viewReels, config, sounds));
        }

        /// <summary>
        /// Scatter wins always get the sunshine step, with no line-index check.
        /// </summary>
        public override AbstractIntervalAction BuildScatterLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds)
        {
            return new SequenceAction(
                BuildRegularSpinWildAnimation(ref viewReels), 
                base.BuildScatterLineAnimation(winLines, viewReels, config, anticipatorConfig, sounds));
        }

        /// <summary>
        /// Builds one sub-sequence per cell that holds an appear-map icon and has no sticky entity
        /// yet, and runs them all in parallel. With isRestore, the appear step takes zero time and
        /// no trailing delay is added, so the static icons are placed at once.
        /// </summary>
        public AbstractIntervalAction BuildFreeSpinsWildAnimation(IReadOnlyList<List<int>> viewReels, bool isRestore)
        {
            var sequence = new List<AbstractIntervalAction>();
            // Shared by all the closures below, so only the first action to run plays the sound.
            var isSoundPlayed = false;

            for (var reel = 0; reel < viewReels.Count; reel++)
            {
                var icons = viewReels[reel];
                for (var line = 0; line < icons.Count; line++)
                {
                    var iconIndex = icons[line];
                    // Cells that already carry a sticky entity for the appear icon are skipped, so
                    // wilds stuck earlier are not animated again.
                    if (!_appearStickyWildsMap.TryGetValue(iconIndex, out var drawIndex) ||
                        engine.GetStickyIconEntity(reel, line, drawIndex) != null)
                    {
                        continue;
                    }

                    // The for variables are shared across iterations, so the closures need these
                    // copies to keep this cell's values.
                    var reelClosure = reel;
                    var lineClosure = line;

                    var duration = _wildAnimator.GetAnimationDuration(drawIndex);
                    var action = new TimedAction(new FuncAction(() =>
                    {
                        if (!isSoundPlayed)
                        {
                            _stickyWildSound.Play();
                            isSoundPlayed = true;
                        }
                        _wildAnimator.StickOnAnimation(reelClosure, lineClosure, drawIndex);
                    }), isRestore ? 0 : duration);

                    // Runs after the timed appear step. It puts the static sticky icon on the cell
                    // and stops the appear animation.
                    var stickyAction = new FuncAction(() =>
                    {
                        _wildAnimator.StickOnAnimation(reelClosure, lineClosure, _staticStickyWildsMap[iconIndex]);
                        _wildAnimator.StopAnimation(reelClosure, lineClosure, drawIndex);
                    });

                    sequence.Add(isRestore
                        ? new SequenceAction(action, stickyAction)
                        : new SequenceAction(action, stickyAction, ActionPlans.Delay(AfterAppearDelay)));
                }
            }

            return new ParallelAction(sequence);
        }

        /// <summary>
        /// Runs the sunshine step only when the sunshine wild is on the last reel; otherwise it
        /// returns an empty action and leaves viewReels unchanged. When it runs, viewReels is
        /// replaced with new lists in which every sunshine-map key becomes its value.
        /// </summary>
        public AbstractIntervalAction BuildRegularSpinWildAnimation(ref List<List<int>> viewReels)
        {
            // IndexOf gives the first row of the last reel holding the sunshine wild, or -1 if
            // there is none.
            var sunshinePosition = viewReels.Last().IndexOf(_sunshineWildIndex);

            if (sunshinePosition < 0)
            {
                return new EmptyAction();
            }

            var sunshine = _resourceManager.Get<SceneObject>("sunshine.object");
            var sunshinePlaceholder = _rootScene.FindById<SceneObject>(ShineHolderName);

            var iconPosition = GetIconPosition(_lastReelIndex, sunshinePosition);
            // The state durations set the waits and the flight time, so the sequence follows the
            // object's own animations.
            var showDuration = sunshine.StateMachine.FindStateById(ShowStateName).EnterAction.Duration;
            var fadeDuration = sunshine.StateMachine.FindStateById(FadeStateName).EnterAction.Duration;
            var shineDuration = sunshine.StateMachine.FindStateById(ShineStateName).EnterAction.Duration;
            var animationActions = new List<AbstractIntervalAction>();
            // Taken from the first sunshine-wild icon that has an empty-named action. It stays
            // null, and the wait is 0, if no icon has one.
            float? delay = null;

            for (var reel = 0; reel < viewReels.Count; reel++)
            {
                var currentReel = viewReels[reel];
                // Distinct gives one animation per distinct sunshine-wild icon per reel, placed at
                // its first row.
                var icons = currentReel.Where(c => _sunshineWildsMap.ContainsKey(c)).Distinct();

                foreach (var icon in icons)
                {
                    var sw = icon;
                    var iconIdx = currentReel.FindIndex(c => c == sw);
                    // A first row above 0 is animated in place. A run starting at row 0 is shifted
                    // by the long-icon length, so a visible run of 3 gives row 3 - 4 = -1.
                    if (iconIdx > 0)
                    {
                        animationActions.Add(ActionPlans.Line.StartAnimationOnIcon(engine, reel, iconIdx, string.Empty));
                    }
                    else
                    {
                        var length = GetVisibleLength(currentReel, sw);
                        animationActions.Add(ActionPlans.Line.StartAnimationOnIcon(engine, reel, length - LongIconLength, string.Empty));
                    }

                    AbstractIntervalAction action;
                    if (!delay.HasValue && engine.IconModel.Icon(reel, sw, true).Actions.TryGetValue(string.Empty, out action))
                    {
                        delay = action.Duration;
                    }
                }
            }

            // Rewrites the reels only after the animation list has been built from the original
            // icons. The caller's base animation then sees the mapped icons.
            viewReels = viewReels
                .Select(r => r.Select(i => _sunshineWildsMap.ContainsKey(i) ? _sunshineWildsMap[i] : i).ToList())
                .ToList();

            // Input is disabled for the whole step. The sunshine is attached at the placeholder
            // origin, shows, fades while moving linearly to the sunshine wild's position, shines
            // and detaches. Then the icon animations run, the found action duration is waited out,
            // the segmented icons are force-updated and input is enabled again.
            var sequence = new List<AbstractIntervalAction>
            {
                new FuncAction(() => 
                { 
                    _aggregator.DisableBottomPanel.OnNext(Unit.Nothing);
                    _aggregator.DisableCheatArea.OnNext(Unit.Nothing);
                    sunshinePlaceholder.AddChild(sunshine);
                    sunshine.Model.Position = new Vector2D(0, 0);
                    sunshine.PostStateMachineEvent(ShowStateName);
                }),
                ActionPlans.Delay(showDuration),
                new FuncAction(() => sunshine.PostStateMachineEvent(FadeStateName)),
                new MoveToPosition(sunshine, iconPosition)
                    .WithInterpolateFunction(Vector2D.LinearInterpolation)
                    .WithDuration(fadeDuration),
                new FuncAction(() => sunshine.PostStateMachineEvent(ShineStateName)),
                ActionPlans.Delay(shineDuration),
                new FuncAction(() => sunshinePlaceholder.RemoveChild(sunshine, ComponentRemoveMode.DetachParent)),
                new ParallelAction(animationActions),
                ActionPlans.Delay(delay ?? 0),
                new FuncAction(() => WildSeasonsReelEngineExtension.ForceUpdate(engine, _segmentedLongIcons, _segmentedWildIcons), false),
                new FuncAction(() =>
                {
                    _aggregator.EnableBottomPanel.OnNext(Unit.Nothing);
                    _aggregator.EnableChaetArea.OnNext(Unit.Nothing);
                }),
            };

            return new SequenceAction(sequence);
        }

        /// <summary>
        /// Counts how many icons from the top of the reel equal iconIndex before the first
        /// different one. For example, [17,17,17,5] with 17 gives 3, and a reel that does not start
        /// with the icon gives 0.
        /// </summary>
        private static int GetVisibleLength(IEnumerable<int> viewReel, int iconIndex)
        {
            var length = 0;

            foreach (var icon in viewReel)
            {
                if (icon != iconIndex)
                {
                    break;
                }

                length++;
            }

            return length;
        }

        /// <summary>
        /// Reads the Position component of the stopped entity at the cell; this is the sunshine's
        /// flight target.
        /// </summary>
        private Vector2D GetIconPosition(int reel, int line)
        {
            var entity = engine.GetStopedEntity(reel, line);
            return entity.Get<Vector2D>(engine.EntitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.Position));
        }
    }
}
