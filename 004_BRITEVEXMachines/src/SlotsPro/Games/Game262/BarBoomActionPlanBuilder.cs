/*
 * Builds this game's reel action plans on top of RegularWildActionPlanBuilder. Anticipated spin
 * stops are handled by BonusBlinkActionBlanBuilder. Regular line wins play a repeating line
 * animation and the win sound in parallel. Outside free spins and autospins, the highest win
 * across all five columns can also start a fireworks show while the bottom panel and cheat area
 * are disabled. At spin start the start sound loops only in manual play, and plays once in free
 * spins or autospins.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.Sounds;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Game201;

namespace BRITEVEX.Machines.Slots.Games.Game262
{
    internal class BarBoomActionPlanBuilder : RegularWildActionPlanBuilder
    {
        /// <summary>
        /// Number of reels, used to split a flat cell index into reel and row.
        /// </summary>
        private const int SlotColumns = 5;
        /// <summary>
        /// Icon id compared with the first icon of every win line; if any line starts with it, the
        /// fireworks are skipped.
        /// </summary>
        private const int BonusIconIndex = 0;
        private readonly SlotStateProvider _slotState;
        private readonly BarBoomFireworksComponent _fireworksComponent;
        private readonly MachinesEventAggregator _aggregator;


        public BarBoomActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, FastString animationName, IReelAnimationActivator anticipatorActivator, IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, List<int> wildIcons, List<int> scatterIcons, IWildEnumerator wildEnumerator,
            SlotStateProvider slotState, BarBoomFireworksComponent fireworksComponent, MachinesEventAggregator aggregator)
            : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator)
        {
            _slotState = slotState;
            _fireworksComponent = fireworksComponent;
            _aggregator = aggregator;
        }

        public override AbstractIntervalAction BuildStopAnticipatedSpinPlan(List<List<int>> viewReels, IAnticipationConfig config, ISpinConfig spinConfig, IReelSoundModel sounds)
        {
            // Replaces the inherited anticipation stop with the bonus-blink version and passes the
            // builder's own engine and anticipator activator.
            return BonusBlinkActionBlanBuilder.AnticipationSpinStop(engine, viewReels, config, spinConfig, anticipatorActivator, sounds);
        }

        protected virtual IList<int> ToIconDrawIds(List<List<int>> viewReels, Line winLine)
        {
            // Maps each cell of the line to the icon shown there; index 12 gives reel 12 % 5 = 2,
            // row 12 / 5 = 2.
            return winLine.IconsIndexes.Select(p => viewReels[p%SlotColumns][p/SlotColumns]).ToList();
        }

        public override AbstractIntervalAction BuildRegularLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            // Stays an empty action unless every condition below is met, so the parallel block
            // always has a valid branch.
            AbstractIntervalAction lineBonusEffectPlan = new EmptyAction();
            if (!_slotState.IsFreespins && !_slotState.IsAutospins)
            {
                // Only lines with at least five cells and a positive win qualify, and the one with
                // the largest WinAmount is chosen.
                var firstBonusLine =
                    winLines.Where(p => p.IconsIndexes.Count >= SlotColumns && p.WinAmount > 0)
                        .OrderByDescending(p => p.WinAmount)
                        .FirstOrDefault();
                if (firstBonusLine != null)
                {
                    // If even one win line starts with icon 0, there are no fireworks for this
                    // spin.
                    if (winLines.All(l => ToIconDrawIds(viewReels, l).First() != BonusIconIndex))
                    {
                        // Moves the chosen line to the front of the caller's list, so the per-line
                        // items built below start with it.
                        winLines.Remove(firstBonusLine);
                        winLines.Insert(0, firstBonusLine);
                        // The panel and cheat area are disabled before the two fireworks
                        // animations and enabled again after them, so input is blocked only while
                        // they play.
                        lineBonusEffectPlan = new SeriesAction(
                            new FuncAction(() => 
                            {
                                _aggregator.DisableBottomPanel.OnNext(Unit.Nothing);
                                _aggregator.DisableCheatArea.OnNext(Unit.Nothing);
                            }, true), 
                            _fireworksComponent.BuildFirstFireworksAnimation(),
                            _fireworksComponent.BuildSecondFireworksAnimation(),
                            new FuncAction(() =>
                            {
                                _aggregator.EnableBottomPanel.OnNext(Unit.Nothing);
                                _aggregator.EnableChaetArea.OnNext(Unit.Nothing);
                            }, true));
                    }
                }
            }

            var lines = new AnimationLinesData();
            var item = new AnimationLinesDataItem();

            foreach (var line in winLines.Where(line => line.LineIndex != 0))
            {
                item.LinesBatch.Add(lineModel.GetLine(line.LineIndex - 1));
            }

            lines.Add(item);

            // Then one item per line, in winLines order, each built by MakeExcludedLineDataItem
            // with -1.
            foreach (var line in winLines.Where(p => p.LineIndex != 0))
            {
                item = MakeExcludedLineDataItem(line, viewReels, -1);
                lines.Add(item);
            }

            // Fireworks, repeating line animation and win sound all start together, so the line
            // blinking does not wait for the fireworks.
            var lineAnimation = new List<AbstractIntervalAction>
            {
                new ParallelAction(
                    lineBonusEffectPlan,
                    new RepeatAction
                    (
                        ReelsEngine.BaseGame.ActionPlans.Line.StartLineAnimations(
                        engine, lineRenderer, lines, animationName, config.BlinkDuration, config.BlinkIterations, WildIcons,
                        WildEnumerator, viewReels, wildActivator)
                    ),
                    GetStartLineSoundAction(lines, config, sounds)
                )
            };

            return new SequenceAction(lineAnimation);
        }

        public override AbstractIntervalAction BuildStartSpinPlan(ISpinConfig config, IReelSoundModel sounds, IAnticipationConfig anticipatorConfig)
        {
            // Anticipator animations are stopped and old lines cleared before the reels move, so
            // nothing from the last spin is left on screen.
            return new SequenceAction(
                BuildStopAnticipatorAnimations(anticipatorConfig),
                ReelsEngine.BaseGame.ActionPlans.Line.ClearLines(lineRenderer),
                _slotState.IsFreespins || _slotState.IsAutospins
                    ? ReelsEngine.BaseGame.ActionPlans.Sounds.Play(sounds.GetStartSpinSound())
                    : ReelsEngine.BaseGame.ActionPlans.Sounds.PlayLooping(sounds.GetStartSpinSound()),
                ReelsEngine.BaseGame.ActionPlans.Spin.SpinStart(engine, config.SpinStartDelay,
                    new Vector2D(0f, (float)config.SpinSpeed), config.AccelerationDuration)
                );
        }
    }
}
