/*
 * Builds the reel animation plans for this slot, putting wild and long-icon effects ahead of the
 * base class's win-line animations. Regular, bonus, scatter and auto-spin wins first run
 * BuildRegularSpinWildAnimation. That routine starts the wild in the last reel, then sweeps the
 * reels from right to left, sticking animations 26 plus the reel index onto long icons. Free-spin
 * wins first run BuildFreeSpinsWildAnimation, which swaps mapped wild icons to a cycling wild.
 * BuildStartSpinPlan undoes the regular-spin effects at the next spin, so it relies on the same
 * 26..30 animation ids and the same last-column wild check.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Entities;
using BRITEVEX.Machines.Slots.Games.Common.StickyIcons;
using BRITEVEX.Machines.Slots.Info;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Components;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using Line = ReelsEngine.BaseGame.ReelNetAPI.Line;

namespace BRITEVEX.Machines.Slots.Games.Game290 {
    internal class WildPixiesActionPlanBuilder : BaseActionPlanBuilder {
        /// <summary>
        /// Drawable shown in a loop on a free-spin wild cell after its intro animation ends.
        /// </summary>
        private const int CycledWildIcon = 25;

        private readonly Index _drawableIndex;
        /// <summary>
        /// Keys are icons found in the view reels and values are the intro drawables stuck on their
        /// cells. An icon that is not a key gets no free-spin wild animation.
        /// </summary>
        private readonly Dictionary<int, int> _wildIconsMap = new Dictionary<int, int> { { 13, 21 }, { 14, 22 }, { 15, 23 }, { 16, 24 } };
        private readonly SlotParams _slotParams;
        private readonly StickyIconsAnimator _wildAnimator;
        private readonly List<LongIcon> _longIcons;
        private readonly IReelAnimationActivator _startWildActivator;

        public WildPixiesActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, FastString animationName, IReelAnimationActivator anticipatorActivator, IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, List<int> wildIcons, List<int> scatterIcons, List<LongIcon> longIcons, IWildEnumerator wildEnumerator, IReelAnimationActivator startWildActivator, SlotParams slotParams)
            : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator) {
            // Sticky animator that every wild and long-icon effect in this builder goes through,
            // so BuildStartSpinPlan can remove them by drawable id.
            _wildAnimator = new StickyIconsAnimator(engine, null);
            _longIcons = longIcons;
            _startWildActivator = startWildActivator;
            _slotParams = slotParams;
            // Component index used to read which drawable a stopped entity currently shows.
            _drawableIndex = engine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
        }

        /// <summary>
        /// The free-spin wild transforms are built from viewReels and run to completion before the
        /// base line animation starts.
        /// </summary>
        public override AbstractIntervalAction BuildFreeSpinsLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds) {
            return new SequenceAction(
                BuildFreeSpinsWildAnimation(viewReels),
                base.BuildFreeSpinsLineAnimation(winLines, viewReels, config, sounds)
            );
        }

        public override AbstractIntervalAction BuildRegularLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds) {
            // Only when no winning line has LineIndex 0 does the wild sweep run first; otherwise
            // the base animation is used alone. An empty winLines makes All true, so the sweep is
            // still prepended.
            return winLines.All(x => x.LineIndex != 0)
                ? (AbstractIntervalAction)new SequenceAction(
                    BuildRegularSpinWildAnimation(viewReels),
                    base.BuildRegularLineAnimation(winLines, viewReels, config, sounds)
                ) : base.BuildRegularLineAnimation(winLines, viewReels, config, sounds);
        }

        public override AbstractIntervalAction BuildBonusLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds) {
            return new SequenceAction(
                BuildRegularSpinWildAnimation(viewReels),
                base.BuildBonusLineAnimation(winLines, viewReels, config, anticipatorConfig, sounds)
            );
        }

        public override AbstractIntervalAction BuildScatterLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds) {
            return new SequenceAction(
                BuildRegularSpinWildAnimation(viewReels),
                base.BuildScatterLineAnimation(winLines, viewReels, config, anticipatorConfig, sounds)
            );
        }

        public override AbstractIntervalAction BuildAutoSpinsLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds) {
            return new SequenceAction(
                BuildRegularSpinWildAnimation(viewReels),
                base.BuildAutoSpinsLineAnimation(winLines, viewReels, config, sounds)
            );
        }

        /// <summary>
        /// The cleanup runs alongside the base start plan, so effects from the previous spin are
        /// removed as the reels begin to move.
        /// </summary>
        public override AbstractIntervalAction BuildStartSpinPlan(ISpinConfig config, IReelSoundModel sounds, IAnticipationConfig anticipatorConfig) {
            return new ParallelAction(
                new FuncAction(() => {
                    // Range(26, 5) yields 26..30, the drawables BuildRegularSpinWildAnimation
                    // sticks for reels 0..4 (26 + reelIndex).
                    _wildAnimator.RemoveAnimations(Enumerable.Range(26, 5).ToList());
                    _startWildActivator.Stop(null);
                    StopWildAnimation();
                }),
                base.BuildStartSpinPlan(config, sounds, anticipatorConfig)
            );
        }

        /// <summary>
        /// Scans every row of the last column and stops the looping "repeated" animation on any
        /// stopped entity showing the first wild icon. This matches the wild that
        /// BuildRegularSpinWildAnimation starts in the last reel.
        /// </summary>
        private void StopWildAnimation() {
            int wild = WildIcons.First();
            for (int i = 0; i < _slotParams.SlotRows; i++) {
                Entity stopedEntity = engine.GetStopedEntity(_slotParams.SlotColumns - 1, i);
                if (stopedEntity.Get<int>(_drawableIndex) == wild) {
                    engine.StopAnimation(stopedEntity, "repeated");
                }
            }
        }

        /// <summary>
        /// Turns off looping on the start-spin sound, if there is one, while the base anticipated
        /// stop plan runs.
        /// </summary>
        public override AbstractIntervalAction BuildStopAnticipatedSpinPlan(List<List<int>> viewReels, IAnticipationConfig config, ISpinConfig spinConfig, IReelSoundModel sounds) {
            return new ParallelAction(
                new FuncAction(() => {
                    var sound = sounds.GetStartSpinSound();
                    if (sound != null)
                        sound.Loop = false;
                }),
                base.BuildStopAnticipatedSpinPlan(viewReels, config, spinConfig, sounds)
            );
        }

        /// <summary>
        /// Takes the base excluded-line item and, for each icon that is a long icon, moves its Line
        /// to the top of the icon's run in that reel via FixIconLine.
        /// </summary>
        protected override AnimationLinesDataItem MakeExcludedLineDataItem(Line winLine, List<List<int>> viewReels, int wildIconIndex = -1) {
            AnimationLinesDataItem item = base.MakeExcludedLineDataItem(winLine, viewReels, wildIconIndex);

            foreach (IconIndex icon in item.IconsBatch) {
                LongIcon longIcon = _longIcons.FirstOrDefault(x => x.Icon == icon.DrawableIndex);
                if (longIcon != null) {
                    FixIconLine(icon, longIcon.Length, viewReels[icon.Reel]);
                }
            }

            return item;
        }

        /// <summary>
        /// Each mapped wild cell gets its own sequence: the intro drawable is stuck and held for
        /// its own duration, then the cycled wild is stuck on "repeated" and the intro is stopped.
        /// All cells run in parallel.
        /// </summary>
        public AbstractIntervalAction BuildFreeSpinsWildAnimation(IReadOnlyList<List<int>> viewReels) {
            var actions = new List<AbstractIntervalAction>();

            for (int reelIndex = 0; reelIndex < viewReels.Count; reelIndex++) {
                List<int> reel = viewReels[reelIndex];

                for (int lineIndex = 0; lineIndex < reel.Count; lineIndex++) {
                    int iconIndex = reel[lineIndex];

                    int drawIndex;
                    if (!_wildIconsMap.TryGetValue(iconIndex, out drawIndex))
                        continue;

                    // Cells that already carry this animation are skipped, so a wild that stays
                    // across free spins is not replayed.
                    if (_wildAnimator.CheckAnimations(reelIndex, lineIndex, drawIndex))
                        continue;

                    // Loop variables are copied because the lambdas run later, and a captured
                    // for-variable would hold its final value by then.
                    int finalReelIndex = reelIndex;
                    int finalLineIndex = lineIndex;
                    float duration = _wildAnimator.GetAnimationDuration(drawIndex, null);

                    var startAnimation = new TimedAction(new FuncAction(() => _wildAnimator.StickOnAnimation(finalReelIndex, finalLineIndex, drawIndex, null)), duration);
                    var endAnimation = new FuncAction(() => {
                                                          _wildAnimator.StickOnAnimation(finalReelIndex, finalLineIndex, CycledWildIcon, "repeated");
                                                          _wildAnimator.StopAnimation(finalReelIndex, finalLineIndex, drawIndex, null);
                                                      });

                    actions.Add(new SequenceAction(startAnimation, endAnimation));
                }
            }

            // The cycled-wild sound is added once for the whole batch, and only if at least one
            // cell animates.
            if (actions.Any()) {
                var sound = engine.IconModel.GetIconSound(CycledWildIcon);
                actions.Add(ActionPlans.Sounds.Play(sound));
            }

            return new ParallelAction(actions);
        }

        /// <summary>
        /// Only the first wild found in the last reel is used; without one, nothing plays.
        /// Otherwise the activator runs for 1000, the wild's "repeated" animation starts, and one
        /// 675-long step follows per reel from the last to the first.
        /// </summary>
        public AbstractIntervalAction BuildRegularSpinWildAnimation(IReadOnlyList<List<int>> viewReels) {
            int wildIndex = viewReels.Last().IndexOf(WildIcons.First());
            if (wildIndex < 0) {
                return new EmptyAction();
            }

            var actions = new List<AbstractIntervalAction> {
                new TimedAction(new FuncAction(() => _startWildActivator.Start(null)), 1000),
                new FuncAction(() => {
                                   Entity stopedEntity = engine.GetStopedEntity(viewReels.Count - 1, wildIndex);
                                   engine.StartAnimation(stopedEntity, "repeated");
                               })
            };

            for (int reelIndex = viewReels.Count - 1; reelIndex >= 0; reelIndex--) {
                List<int> reel = viewReels[reelIndex];

                var nowActions = new List<AbstractIntervalAction>();
                // For example, with five reels, reel 4 uses 26 + 4 = 30 and reel 0 uses 26; this
                // id is both the stuck drawable and the sound key.
                int lindex = 26 + reelIndex;

                for (int lineIndex = 0; lineIndex < reel.Count; lineIndex++) {
                    int iconIndex = reel[lineIndex];
                    if (_longIcons.All(x => x.Icon != iconIndex))
                        continue;

                    int finalReelIndex = reelIndex;
                    int finalLineIndex = lineIndex;

                    nowActions.Add(new FuncAction(() => _wildAnimator.StickOnAnimation(finalReelIndex, finalLineIndex, lindex, "repeated")));
                }

                if (nowActions.Any()) {
                    var sound = engine.IconModel.GetIconSound(lindex);
                    nowActions.Add(ActionPlans.Sounds.Play(sound));
                }

                // The timed step is added even for a reel with no long icons, so the sweep keeps
                // an even pace across every reel.
                actions.Add(new TimedAction(new ParallelAction(nowActions), 675));
            }

            return new SequenceAction(actions);
        }

        private void FixIconLine(IconIndex iconIndex, int iconLength, List<int> viewReel) {
            int startGlowLine = iconIndex.Line;
            int drawableIndex = iconIndex.DrawableIndex;

            int endIconLine = startGlowLine;
            int startIconLine = startGlowLine;

            for (int i = startIconLine + 1; i < viewReel.Count; i++) {
                if (viewReel[i] != drawableIndex)
                    break;

                endIconLine = i;
            }

            for (int i = endIconLine - 1; i >= 0; i--) {
                if (viewReel[i] != drawableIndex)
                    break;

                startIconLine = i;
            }

            int length = endIconLine - startIconLine + 1;

            iconIndex.Line = startIconLine > 0 ? startIconLine : length - iconLength;
        }
    }
}
