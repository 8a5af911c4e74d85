/*
 * Builds the animation for wild icons on winning lines. The lines blink while the selected icons
 * play a named animation, and then those animations are stopped. GetWildsAnimationData turns each
 * win line's flat icon positions into reel and row coordinates. It keeps icons whose id is a wild
 * or appears in the optional extra list. BuildStartAndStopWildsAnimations turns those icons into
 * parallel start and stop steps and picks the blink duration. BuildWildAnimation places everything
 * in one sequence and adds the win sound only when not repeating.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Scene.V3;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.AnimationActions;
using BRITEVEX.Machines.Slots.Components.Actions.Lines;
using BRITEVEX.Machines.Slots.Components.Actions.NoWinLines;
using BRITEVEX.Machines.Slots.Components.Actions.Sounds;
using SM.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.Actions
{
    public class WildAnimationBuilder
    {
        private readonly ReelEngine _engine;
        private readonly IReelsLinesObject _lineRenderer;
        private readonly global::ReelsEngine.BaseGame.Config.ISpinConfig _config;
        private readonly global::ReelsEngine.Lines.ILineModel _lineModel;
        private readonly SoundPlayerNode _winSound;
        private readonly IEnumerable<Line> _winLines;
        /// <summary>
        /// Indexed as [reel][row], and each value is the icon id shown at that position.
        /// </summary>
        private readonly List<List<int>> _viewReels;
        private readonly IReadOnlyList<int> _wilds;
        /// <summary>
        /// Extra icon ids animated like wilds. A null list means there are none.
        /// </summary>
        private readonly IReadOnlyList<int> _playedNonWilds;
        /// <summary>
        /// Selects how the blinking lines are found; see GetColoringLines.
        /// </summary>
        private readonly bool _noWinLines;
        private readonly string _animation;

        public WildAnimationBuilder(ReelEngine engine,
                                    IReelsLinesObject lineRenderer,
                                    global::ReelsEngine.BaseGame.Config.ISpinConfig config,
                                    global::ReelsEngine.Lines.ILineModel lineModel,
                                    SoundPlayerNode winSound,
                                    IEnumerable<Line> winLines,
                                    List<List<int>> viewReels,
                                    IReadOnlyList<int> wilds,
                                    string animation,
                                    IReadOnlyList<int> playedNonWilds = null,
                                    bool noWinLines = true)
        {
            _engine = engine;
            _lineRenderer = lineRenderer;
            _config = config;
            _lineModel = lineModel;
            _winSound = winSound;
            _winLines = winLines;
            _viewReels = viewReels;
            _wilds = wilds;
            _playedNonWilds = playedNonWilds;
            _noWinLines = noWinLines;
            _animation = animation;
        }
        
        public AbstractIntervalAction BuildWildAnimation(bool isRepeating = true)
        {
            // The coloring lines are computed once, when this action is built.
            var wildsLineAction = new AllLinesBlinkAction(_engine, GetColoringLines(), _lineRenderer, _config);
            BuildStartAndStopWildsAnimations(out var startIconsActions, out var stopIconsActions, out var duration);
            // The line blink and the icon start steps run in parallel, with the blink limited to
            // the longest animation duration found. The stop steps follow both. In repeating mode,
            // empty steps take the place of playing and stopping the win sound.
            return new SequenceInterval(
                (isRepeating ? (AbstractIntervalAction)new EmptyIntervalAction() : new PlaySoundAction(_winSound)),
                new ParallelInterval(
                    // Blink of all wild lines....
                    new TimedIntervalAction(wildsLineAction, duration), startIconsActions),

                stopIconsActions,
                (isRepeating ? (AbstractIntervalAction)new EmptyIntervalAction() : new StopSoundAction(_winSound)));
        }


        public void BuildStartAndStopWildsAnimations(out AbstractIntervalAction startActions, out AbstractIntervalAction stopActions, out int duration)
        {
            // The duration stays 0 unless some looked-up icon node has an action named _animation.
            duration = 0;
            var wildAnimation = GetWildsAnimationData();
            var startActionsList = new List<AbstractIntervalAction>();
            var stopActionsList = new List<AbstractIntervalAction>();
            foreach (var icon in wildAnimation.IconsBatch)
            {
                if (icon.IsAnimated)
                {
                    // The duration becomes the longest, in milliseconds, of the matching actions
                    // on the looked-up nodes: actions of 800 and 1200 give 1200. A missing node or
                    // a missing action leaves the value unchanged.
                    var animatoStartToIcon = (ControlNode)_engine.IconModel.Icon(0, icon.DrawableIndex);
                    if (animatoStartToIcon != null && animatoStartToIcon.Actions.TryGetValue(_animation, out var animatedAction) &&
                        animatedAction.DurationInMilliseconds > duration)
                        duration = animatedAction.DurationInMilliseconds;

                    // Start and stop steps are added as a pair. An icon that lies on several win
                    // lines appears once per line, so it gets a pair for each of those lines.
                    startActionsList.Add(StartAnimationOnIcon(icon.Reel, icon.Line));
                    stopActionsList.Add(StopAnimationOnIcon(icon.Reel, icon.Line));
                }
            }

            // An empty list produces an EmptyIntervalAction rather than an empty parallel group.
            startActions = startActionsList.Count > 0 ? (AbstractIntervalAction)new ParallelInterval(startActionsList) : new EmptyIntervalAction();
            stopActions = stopActionsList.Count > 0 ? (AbstractIntervalAction)new ParallelInterval(stopActionsList) : new EmptyIntervalAction();
        }

        public AnimationLinesDataItem GetWildsAnimationData()
        {
            var result = new AnimationLinesDataItem();
            foreach (var line in _winLines)
            {
                foreach (var iconIndexOnLine in line.IconsIndexes)
                {
                    // Positions are numbered row by row across the reels. With 5 reels, position 7
                    // is reel 7 % 5 = 2 and row 7 / 5 = 1.
                    var reelIndex = iconIndexOnLine % _engine.ReelConfig.ReelCount;
                    var reelPosition = iconIndexOnLine / _engine.ReelConfig.ReelCount;
                    var iconIndex = _viewReels[reelIndex][reelPosition];
                    // An icon is kept if its id is a wild, or if it is listed in _playedNonWilds
                    // when that list is given.
                    if (_wilds.Contains(iconIndex) || (_playedNonWilds != null && _playedNonWilds.Contains(iconIndex)))
                        result.IconsBatch.Add(new IconIndex(reelIndex, reelPosition, iconIndex, true));
                }
            }

            return result;
        }

        private AbstractIntervalAction StartAnimationOnIcon(int reelIndex, int lineIndex)
        {
            return new FuncIntervalAction(() =>
                                          {
                                              // The entity is looked up when the step runs, so the
                                              // step uses whatever is stopped at that position at
                                              // that moment.
                                              var stoppedEntity = _engine.GetStopedEntity(reelIndex, lineIndex);
                                              _engine.StartAnimation(stoppedEntity, _animation);
                                          });
        }

        private AbstractIntervalAction StopAnimationOnIcon(int reelIndex, int lineIndex)
        {
            return new FuncIntervalAction(() =>
                                          {
                                              var stoppedEntity = _engine.GetStopedEntity(reelIndex, lineIndex);
                                              _engine.StopAnimation(stoppedEntity, _animation);
                                          });
        }

        private IEnumerable<global::ReelsEngine.Lines.ColoringLine> GetColoringLines()
        {
            if (!_noWinLines)
            {
                // Win-line index 0 is skipped. The other indices are shifted down by one, so
                // win-line index n maps to line n - 1 in the line model.
                var winLines = _winLines.Where(line => line.LineIndex != 0).Select(line => _lineModel.GetLine(line.LineIndex - 1)).ToList();
                return winLines;
            }
            // Otherwise the lines come from NoWinLinesUtils, using the win lines, the view reels,
            // the engine and the line model.
            return NoWinLinesUtils.GetColoringLines(_winLines, _viewReels, _engine, _lineModel);
        }
    }
}
