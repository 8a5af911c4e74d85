/*
 * Adds expandable wilds to the regular spin-line presentation. The constructor asks
 * ExpandableWildHelper which reels hold expandable wilds. Build runs the wild-expand step, then
 * the base presentation, then a stop-wild step. The activator parameters returned by the expand
 * step are stored in a field, so the all-lines and per-line steps built inside base.Build can pass
 * them back to the helper. CreateAnimationItem shows a symbol on an expandable reel as the first
 * wild icon with a reel-bound segment, and shows other symbols as in the base class.
 */
namespace BRITEVEX.Machines.Slots.Components.Actions.ExpandableWilds
{
	using System.Collections.Generic;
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
    using Machines.Slots.Components.Actions.Lines;
    using Sounds;
	using Line = global::ReelsEngine.BaseGame.ReelNetAPI.Line;

	internal class RegularSpinLineAction : Lines.RegularSpinLineAction
	{
		private readonly IWildEnumerator _wildEnumerator;
		private readonly IReelAnimationActivator _wildActivator;
		/// <summary>
		/// This is not readonly because Build replaces it with the parameters from the expand step.
		/// The overrides reached through base.Build read it after that assignment.
		/// </summary>
		private List<ReelActivatorParameters> _reelActivatorParameters;
		private readonly List<int> _wildReels;
        /// <summary>
        /// This is cached once from the engine's reel config and used for all index-to-reel and
        /// index-to-row conversions.
        /// </summary>
        private readonly int _reelCount;

		public RegularSpinLineAction(
			ReelEngine engine,
			List<List<int>> viewReels,
			IEnumerable<Line> winLines,
			ILineModel lineModel,
			IReelsLinesObject lineRenderer,
			ISpinConfig config,
			FastString animation,
			List<int> wildIcons,
			BaseSoundSceneObject sound,
			IWildEnumerator wildEnumerator,
			IReelAnimationActivator wildActivator)
			: base(engine, viewReels, winLines, lineModel, lineRenderer, config, animation, wildIcons, sound)
		{
            _wildEnumerator = wildEnumerator;
            _wildActivator = wildActivator;
            _reelCount = Engine.ReelConfig.ReelCount;
            _reelActivatorParameters = new List<ReelActivatorParameters>();
            // ViewReels, WinLines and WildIcons are already set by the base constructor at this
            // point. The expandable reels are fixed here for the whole life of the action.
            _wildReels = ExpandableWildHelper.GetExpandableWildReels(ViewReels, WinLines, WildIcons, _wildEnumerator, _reelCount);
		}

		protected override AbstractIntervalAction Build()
		{
            var expandWildActions = ExpandableWildHelper.ExpandWildAction(ViewReels, WildIcons, _wildEnumerator, _wildActivator, _wildReels);
            // This must happen before base.Build() below, which calls AllLineBlinkAction and the
            // per-line overrides. Those pass this list to the helper.
            _reelActivatorParameters = expandWildActions.Item1;

            // The order is: expand the wilds, play the whole line presentation, then stop the wild
            // animations with the stored parameters.
            return new SeriesAction(
                expandWildActions.Item2,
                base.Build(),
                ExpandableWildHelper.GetStopWildAction(_wildActivator, _reelActivatorParameters));
		}

        protected override AbstractIntervalAction AllLineBlinkAction()
        {
            // The helper returns a pair. Only the action part is used here, so the field keeps the
            // parameters that Build set.
            var blinkActions = ExpandableWildHelper.AllLinesBlinkAction(
                base.AllLineBlinkAction(),
                _reelActivatorParameters,
                ViewReels,
                WinLines,
                WildIcons,
                _wildEnumerator,
                _wildActivator,
                _wildReels,
                _reelCount);

            // The returned action is the helper's wrapping of the base all-lines blink.
            return blinkActions.Item2;
        }

        /// <summary>
        /// Создаёт действие выигрышной линии со расширяющимися символами
        /// </summary>
        /// <param name="line"></param>
        /// <param name="baseAction"></param>
        /// <returns></returns>
        private AbstractIntervalAction CollectLineAction(
            Line line,
            AbstractIntervalAction baseAction)
        {
            // The wild update step for this line is placed before the line's own blink action, so
            // both the sound and silent variants get it.
            var updateAction = ExpandableWildHelper.UpdateWildAction(
                _reelActivatorParameters, 
                ViewReels, 
                line, 
                WildIcons, 
                _wildEnumerator,
                _wildActivator,
                _wildReels,
                _reelCount);

            return new SeriesAction(updateAction.Item2, baseAction);
        }

        protected override AbstractIntervalAction GetSingleLineWithoutSoundAction(Line line)
        {
            // The wild-aware SingleLineBlinkAction from this namespace gets the wild icons and
            // activator, so it can time the blink from the wild animation.
            return CollectLineAction(line, 
                new SingleLineBlinkAction(
                    Engine, 
                    WinLines,
                    LineModel, 
                    LineRenderer, 
                    Config, 
                    Animation, 
                    GetAnimationItem(line),
                    WildIcons,
                    _wildActivator));
        }

        protected override AbstractIntervalAction GetSingleLineWithSoundAction(Line line)
        {
            // This is the same as the silent variant, but with SingleLineSoundBlinkAction, which
            // plays a sound picked from the line's first non-wild icon.
            return CollectLineAction(line, 
                new SingleLineSoundBlinkAction(
                    Engine, 
                    WinLines,
                    LineModel, 
                    LineRenderer, 
                    Config, 
                    Animation, 
                    GetAnimationItem(line), 
                    WildIcons,
                    _wildActivator));
        }

        protected override AnimationLinesDataItem CreateAnimationItem(Line winLine, int wildIconIndex = -1)
        {
            var animationData = new AnimationLinesDataItem();

            int lineIndex = winLine.LineIndex - 1; // line index

            // The full line polyline is the starting point. Each symbol's segment is cut out
            // below, and the rest is drawn as a white common line.
            var totalPolyline = LineModel.GetLineData(lineIndex); // common line

            // The color of the first vertex is used as the color of the whole line and of its
            // symbol segments.
            var color = LineModel.GetLine(lineIndex).Line.Vertices[0].Color; // color
            var width = LineModel.GetLine(lineIndex).Line.Width; // wigth
            int reelCount = _reelCount;
            // symbol line
            foreach (int symbolIndex in winLine.IconsIndexes)
            {
                int reelIndex = symbolIndex % reelCount;
                int lineToActivateIndex = symbolIndex / reelCount;
                // Symbols on reels that are not expandable are handled exactly as in the base
                // CreateAnimationItem.
                if (!ExpandableWildHelper.IsExpandableWild(_wildReels, reelIndex))
                {
                    var iconIndex = ViewReels[reelIndex][lineToActivateIndex];

                    // icon batch
                    animationData.IconsBatch.Add(
                        new IconIndex(reelIndex, lineToActivateIndex, iconIndex));
                    // This recolors the shared line model's segment for this symbol to the line
                    // color.
                    LineModel.GetSymbolBoundLine(symbolIndex).Color = color;
                    totalPolyline = LineExcluder.Exclude(
                        totalPolyline,
                        LineModel.GetSymbolBoundLineData(symbolIndex));

                    // line batch
                    animationData.LinesBatch.Add(new ColoringLine(color, LineModel.GetSymbolBoundLine(symbolIndex).Line));
                }
                else
                {
                    // On an expandable reel, the entry uses WildIcons[0] whatever the view shows,
                    // so WildIcons must not be empty. It is marked not animated, so the wild
                    // SingleLineBlinkAction takes its duration from the wild activator and starts
                    // no icon animation.
                    animationData.IconsBatch.Add(
                        new IconIndex(reelIndex, lineToActivateIndex, WildIcons[0], false));
                    // A reel-bound segment covers the expanded wild on this reel in place of a
                    // single symbol's bound.
                    LineModel.GetReelBoundLine(reelIndex, symbolIndex).Color = color;
                    totalPolyline = LineExcluder.Exclude(
                        totalPolyline,
                        LineModel.GetReelBoundLineData(reelIndex, symbolIndex));
                    animationData.LinesBatch.Add(new ColoringLine(color, LineModel.GetReelBoundLine(reelIndex, symbolIndex).Line));
                }
            }

            // common line
            animationData.LinesBatch.Add(new ColoringLine(
                global::Evtero.Color.White,
                new Polyline(totalPolyline, width)));

            // The lines batch ends with the white remainder of the line, drawn at the line's
            // width.
            return animationData;
        }
	}
}
