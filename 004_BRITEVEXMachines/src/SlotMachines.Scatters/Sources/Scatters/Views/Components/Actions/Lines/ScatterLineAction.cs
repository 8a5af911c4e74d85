/*
 * Builds the win presentation for a spin with a scatter win. When no win has a nonzero line index,
 * the spin sound is stopped first. The win sound then plays around an all-lines blink, and
 * afterwards a single-line blink with sound runs over the scatter symbols. CreateAnimationItem
 * picks the scatter win and collects its symbol positions and yellow per-symbol segments for that
 * last step. The step builders are virtual so a subclass can wrap them, as the expandable-wild
 * variant does.
 */
namespace BRITEVEX.Machines.Slots.Components.Actions.Lines
{
	using System.Collections.Generic;
	using System.Linq;

	using global::Evtero;
	using global::Evtero.Actions;
	using global::Evtero.Graphics;
	using global::Evtero.Scene;

	using global::ReelsEngine;
	using global::ReelsEngine.BaseGame;
	using global::ReelsEngine.BaseGame.Config;
	using global::ReelsEngine.BaseGame.ReelNetAPI;
	using global::ReelsEngine.Lines;
	using global::ReelsEngine.ReelsSceneObjects;
	using Sounds;

	internal class ScatterLineAction : BaseAnimWinLineAction
	{
        /// <summary>
        /// This is stopped only on spins where every win has line index 0.
        /// </summary>
        private readonly BaseSoundSceneObject _spinSound;

        /// <summary>
        /// These are the icon ids treated as scatters. CreateAnimationItem uses them to find the
        /// line-0 win that belongs to the scatter.
        /// </summary>
        protected readonly IEnumerable<int> ScatterIcons;

		public ScatterLineAction(
			ReelEngine engine,
			List<List<int>> viewReels,
			IEnumerable<Line> winLines,
			ILineModel lineModel,
			IReelsLinesObject lineRenderer,
			ISpinConfig config,
			FastString animation,
			BaseSoundSceneObject winLinesSound,
			BaseSoundSceneObject spinSound,
			IEnumerable<int> scatterIcons)
            : base(engine, winLines, viewReels, lineModel, lineRenderer, config, winLinesSound, animation)
        {
            _spinSound = spinSound;
            this.ScatterIcons = scatterIcons;
        }

		protected override AbstractIntervalAction Build()
		{
            var actions = new List<AbstractIntervalAction>();
            // The item is built before the action list, and the final single-line step reuses it.
            var animationItem = this.CreateAnimationItem();

            // This is true when every win has LineIndex 0. It is also true when WinLines is empty,
            // because the count is then zero.
            var noWinLines = WinLines.Count(p => p.LineIndex != 0) == 0;

            if (noWinLines)
            {
				actions.Add(new StopSoundAction(_spinSound));
            }

            actions.Add(new PlaySoundAction(WinSound));
            actions.Add(AllLinesBlinkAction());
            actions.Add(new StopSoundAction(WinSound));
            // This step is added after the win sound is stopped, so it plays only its own sound.
            actions.Add(this.CreateSingleLineSoundBlinkAction(animationItem));

            return new SeriesAction(actions);
		}

        protected virtual AbstractIntervalAction CreateSingleLineSoundBlinkAction(AnimationLinesDataItem animationItem)
        {
            // An empty wild icon list is passed, so no icon is treated as wild here.
            return new SingleLineSoundBlinkAction(Engine, WinLines, LineModel, LineRenderer, Config, Animation, animationItem, new int[0]);
        }

        protected virtual AbstractIntervalAction AllLinesBlinkAction()
        {
            return new AllLinesBlinkAction(Engine, GetColoringLines(), LineRenderer, Config);
        }

        protected virtual AnimationLinesDataItem CreateAnimationItem()
        {
            var animationData = new AnimationLinesDataItem();

            int reelCount = Engine.ReelConfig.ReelCount;
            // A flattened symbol index maps to a reel as index % reelCount and to a row as index /
            // reelCount. For example, with 5 reels, index 7 is reel 2, row 1. Only the first
            // symbol of each line-0 win is checked against ScatterIcons. FirstOrDefault gives null
            // when no win matches.
            var winLine = WinLines.FirstOrDefault(p => p.LineIndex == 0 && ScatterIcons.Contains(ViewReels[p.IconsIndexes.First() % reelCount][p.IconsIndexes.First() / reelCount]));
            // If no scatter win is found, an empty item is returned, and the later single-line
            // step has no icons or lines to show.
            if (winLine != null && winLine.IconsIndexes != null)
            {
                foreach (int symbolIndex in winLine.IconsIndexes)
                {
                    // Each scatter symbol gets its own yellow segment from the line model. No
                    // common line is added for scatters.
                    animationData.LinesBatch.Add(new ColoringLine(Color.Yellow, LineModel.GetSymbolBoundLine(symbolIndex).Line));
                    int reelIndex = symbolIndex % reelCount;

                    int lineToActivateIndex = symbolIndex / reelCount;
                    var iconIndex = ViewReels[reelIndex][lineToActivateIndex];

                    // icon batch
                    animationData.IconsBatch.Add(
                        new IconIndex(reelIndex, lineToActivateIndex, iconIndex));
                }
            }

            return animationData;
		}
	}
}
