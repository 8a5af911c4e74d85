/*
 * Builds the win-line presentation for a regular spin. With no wins it returns an empty action.
 * Otherwise an intro series runs once: the win sound plays around an all-lines blink, then each
 * numbered line blinks with its own sound. A repeated loop follows: the all-lines blink, then each
 * numbered line without sound. CreateAnimationItem builds each line's data: the icon positions,
 * colored symbol segments and the rest of the line in white. The step builders are virtual so the
 * expandable-wild subclass can wrap them.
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

	internal class RegularSpinLineAction : BaseAnimWinLineAction
	{
        /// <summary>
        /// Only the sound variant of the single-line step receives these.
        /// </summary>
        public List<int> WildIcons { get; private set; }

        /// <summary>
        /// A single excluder is shared by every CreateAnimationItem call.
        /// </summary>
        public PolylineExcluder LineExcluder { get; private set; }

        public Dictionary<Line, AnimationLinesDataItem> AnimationItems { get; private set; }

		public RegularSpinLineAction(
			ReelEngine engine,
			List<List<int>> viewReels,
			IEnumerable<Line> winLines,
			ILineModel lineModel,
			IReelsLinesObject lineRenderer,
			ISpinConfig config,
			FastString animation,
			List<int> wildIcons,
			BaseSoundSceneObject sound)
            : base(engine, winLines, viewReels, lineModel, lineRenderer, config, sound, animation)
		{
            this.WildIcons = wildIcons;
            this.LineExcluder = new PolylineExcluder();
            this.AnimationItems = new Dictionary<Line, AnimationLinesDataItem>();
		}

		protected override AbstractIntervalAction Build()
		{
            // WinLines is indexed by Length here. An empty array gives an action that does
            // nothing.
            if (WinLines.Length == 0)
            {
                return new EmptyAction();
            }

            // One all-lines blink instance goes into both the intro list and the loop list.
            var allLineBlinkAction = AllLineBlinkAction();
            List<AbstractIntervalAction> beginActions = new List<AbstractIntervalAction>
            {
                new PlaySoundAction(WinSound),
                allLineBlinkAction,
                new StopSoundAction(WinSound)
            };

            List<AbstractIntervalAction> loopActions = new List<AbstractIntervalAction>
            {
                allLineBlinkAction
            };

			// Wins with LineIndex 0 are skipped. Each numbered line gets two items built
			// separately, one for the sound step and one for the silent step.
			foreach (Line winLine in WinLines.Where(p => p.LineIndex != 0))
			{
                beginActions.Add(GetSingleLineWithSoundAction(winLine));
                loopActions.Add(GetSingleLineWithoutSoundAction(winLine));
			}

			// The intro series runs once, and the loop is wrapped in a RepeatAction.
			return new SeriesAction(
				new SeriesAction(beginActions),
				new RepeatAction(new SeriesAction(loopActions)));
		}

        protected virtual AbstractIntervalAction AllLineBlinkAction()
        {
            return new AllLinesBlinkAction(Engine, GetColoringLines(), LineRenderer, Config);
        }

        protected virtual AbstractIntervalAction GetSingleLineWithoutSoundAction(Line line)
        {
            return new SingleLineBlinkAction(Engine, WinLines, LineModel, LineRenderer, Config, Animation, GetAnimationItem(line));
        }

        protected virtual AbstractIntervalAction GetSingleLineWithSoundAction(Line line)
        {
            return new SingleLineSoundBlinkAction(Engine, WinLines, LineModel, LineRenderer, Config, Animation, GetAnimationItem(line), WildIcons);
        }

        /// <summary>
        /// An item already in AnimationItems is returned as is. Otherwise a new one is built on
        /// each call.
        /// </summary>
        protected virtual AnimationLinesDataItem GetAnimationItem(Line line)
        {
            AnimationLinesDataItem result;
            if (AnimationItems.TryGetValue(line, out result))
            {
                return result;
            }
            return CreateAnimationItem(line);
        }

        protected virtual AnimationLinesDataItem CreateAnimationItem(Line winLine, int wildIconIndex = -1)
        {
            var animationData = new AnimationLinesDataItem();

            // LineIndex is 1-based, so the model index is one less.
            int lineIndex = winLine.LineIndex - 1; // line index

            var totalPolyline = LineModel.GetLineData(lineIndex); // common line

            var color = LineModel.GetLine(lineIndex).Line.Vertices[0].Color; // color
            var width = LineModel.GetLine(lineIndex).Line.Width; // width
            var reelCount = Engine.ReelConfig.ReelCount;

            // symbol line
            foreach (var symbolIndex in winLine.IconsIndexes)
            {
                // Flattened index to position: with 5 reels, symbol 12 is reel 12 % 5 = 2, row 12
                // / 5 = 2. ViewReels is indexed by reel first, then by row.
                int reelIndex = symbolIndex % reelCount;
                int lineToActivateIndex = symbolIndex / reelCount;
                var iconIndex = ViewReels[reelIndex][lineToActivateIndex];

                // icon batch
                animationData.IconsBatch.Add(
                    new IconIndex(reelIndex, lineToActivateIndex, iconIndex));

                // This writes the line color into the shared line model's symbol segment, so later
                // users of that segment see this color.
                LineModel.GetSymbolBoundLine(symbolIndex).Color = color;
                // The symbol's segment is cut from the common polyline, so the white line is not
                // drawn over the colored segments.
                totalPolyline = LineExcluder.Exclude(
                    totalPolyline,
                    LineModel.GetSymbolBoundLineData(symbolIndex));

                // line batch
                animationData.LinesBatch.Add(new ColoringLine(color, LineModel.GetSymbolBoundLine(symbolIndex).Line));
            }

            // common line
            animationData.LinesBatch.Add(new ColoringLine(
                Color.White,
                new Polyline(totalPolyline, width)));

            return animationData;
        }
	}
}
