/*
 * Builds the bonus win presentation as a fixed series. The win sound plays, all winning lines
 * blink, the sound stops, and then a line-by-line blink runs with animation data limited to bonus
 * icons. Bonus icons come from an optional list; without one, icon value 0 is the bonus icon.
 * AllLinesBlinkAction is a virtual hook called while Build assembles the series, and the
 * expanding-wild subclass overrides it.
 */
using System.Linq;
using System.Collections.Generic;
using Evtero;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components.Actions.Sounds;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Components.Actions.Lines
{
    class BonusLineAction : BaseAnimWinLineAction
    {
        public BonusLineAction(ReelEngine engine, List<List<int>> viewReels, IEnumerable<Line> winLines, ILineModel lineModel,
            IReelsLinesObject lineRenderer, ISpinConfig config, FastString animation, BaseSoundSceneObject winSound)
            : base(engine, winLines, viewReels, lineModel, lineRenderer, config, winSound, animation)
        {
        }

        /// <summary>
        /// Null when the shorter constructor is used, which makes IsBonusIcon fall back to icon
        /// value 0.
        /// </summary>
        private readonly List<int> _bonusIcons;

        public BonusLineAction(ReelEngine engine, List<List<int>> viewReels, IEnumerable<Line> winLines, ILineModel lineModel,
            IReelsLinesObject lineRenderer, ISpinConfig config, FastString animation, BaseSoundSceneObject winSound, List<int> bonusIcons)
            : this(engine, viewReels, winLines, lineModel, lineRenderer, config, animation, winSound)
        {
            _bonusIcons = bonusIcons;
        }

        private bool IsBonusIcon(int iconIndex)
        {
            return _bonusIcons != null ? _bonusIcons.Contains(iconIndex) : iconIndex == 0;
        }

        protected override AbstractIntervalAction Build()
        {
            // Every part of the series, including the virtual blink hook, is created here when
            // Build runs; only playback waits for the SeriesAction.
            var actions = new List<AbstractIntervalAction>
            {
                new PlaySoundAction(WinSound),
                AllLinesBlinkAction(),
                new StopSoundAction(WinSound),
                new SingleLineSoundBlinkAction(
                    Engine, 
                    winLines: WinLines, 
                    lineModel: LineModel, 
                    lineRenderer: LineRenderer, 
                    config: Config, 
                    animation: Animation, 
                    animationData: CreateAnimationItem(), 
                    wildIcons: new int[0]),
            };
            return new SeriesAction(actions);
        }

        protected virtual AbstractIntervalAction AllLinesBlinkAction()
        {
            return new AllLinesBlinkAction(Engine, GetColoringLines(), LineRenderer, Config);
        }

        /// <summary>
        /// Collects a yellow bound line and an icon entry for each winning cell that holds a bonus
        /// icon.
        /// </summary>
        private AnimationLinesDataItem CreateAnimationItem()
        {
            var animationItem = new AnimationLinesDataItem();

            // Deduplicated so a cell shared by two win lines is added once. With 5 reels, index 8
            // is reel 3, row 1, and ViewReels[3][1] decides whether it counts.
            var symbolIndexes = WinLines.SelectMany(p => p.IconsIndexes).Distinct();

            foreach (var index in symbolIndexes)
            {
                var reelIndex = index % Engine.ReelConfig.ReelCount;
                var lineIndex = index / Engine.ReelConfig.ReelCount;

                var iconIndex = ViewReels[reelIndex][lineIndex];

                if (IsBonusIcon(iconIndex))
                {
                    animationItem.LinesBatch.Add(new ColoringLine(Color.Yellow,
                        LineModel.GetSymbolBoundLine(index).Line));
                    animationItem.IconsBatch.Add(new IconIndex(reelIndex, lineIndex, iconIndex));
                }
            }

            return animationItem;
        }
    }
}
