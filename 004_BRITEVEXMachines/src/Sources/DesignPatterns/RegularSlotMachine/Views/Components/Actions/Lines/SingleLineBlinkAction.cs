/*
 * Builds the blink of one win line. It starts the animation on each animated icon and tracks the
 * longest duration of the icon action with the given name. It then draws the batch lines, blinks,
 * stops the animations it started and clears the lines. The blink is limited to the tracked
 * duration when that is positive. Create is protected so subclasses can build the same sequence.
 */
namespace BRITEVEX.Machines.Slots.Components.Actions.Lines
{
	using System.Collections.Generic;
	using global::Evtero;
	using global::Evtero.Actions;
	using global::ReelsEngine;
	using global::ReelsEngine.BaseGame;
	using global::ReelsEngine.BaseGame.Config;
	using global::ReelsEngine.BaseGame.ReelNetAPI;
	using global::ReelsEngine.Lines;
	using global::ReelsEngine.ReelsSceneObjects;

	internal class SingleLineBlinkAction : BaseAnimWinLineAction
	{
        private readonly AnimationLinesDataItem _animationData;
        /// <summary>
        /// Used as the key into each icon's actions. A null argument falls back to the empty
        /// string.
        /// </summary>
        private readonly FastString _singleAnimName;

		public SingleLineBlinkAction(
			ReelEngine engine,
			IEnumerable<Line> winLines,
			ILineModel lineModel,
			IReelsLinesObject lineRenderer,
			ISpinConfig config,
			FastString animation,
            AnimationLinesDataItem animationData,
            FastString singleAnimName = null)
			: base(engine, winLines, lineModel, lineRenderer, config, animation)
        {
            _animationData = animationData;
            _singleAnimName = singleAnimName ?? string.Empty;
		}

		protected override AbstractIntervalAction Build()
		{
            return this.Create();
		}

        protected AbstractIntervalAction Create()
        {
            var actions = new List<AbstractIntervalAction>();
            var stopActions = new List<AbstractIntervalAction>();

            // запускаем анимации на активных иконках
            // выбираем максимальную длительность, чтобы зациклить анимацию линии на это же время
            float maxDuration = 0;

            var blink = new LineBlinkAction(
                LineRenderer,
                Config.BlinkDuration,
                Config.BlinkIterations);

            // The start and stop lists are filled together, one pair for each animated entry.
            for (int i = 0; i < _animationData.IconsBatch.Count; i++)
            {
                var iconIndex = _animationData.IconsBatch[i];
                // Non-animated entries get neither a start nor a stop action.
                if (!iconIndex.IsAnimated)
                {
                    continue;
                }

                // The icon is looked up at index 0 with its drawable id.
                var icon = Engine.IconModel.Icon(0, iconIndex.DrawableIndex);
                AbstractIntervalAction action;
                // Icons without the named action, or with a shorter one, leave maxDuration as it
                // is. Durations of 1.2 and 0.9 give 1.2.
                if (icon != null && icon.Actions.TryGetValue(_singleAnimName, out action) && action.Duration > maxDuration)
                {
                    maxDuration = action.Duration;
                }
                actions.Add(StartAnimationOnIcon(iconIndex.Reel, iconIndex.Line));
                stopActions.Add(StopAnimationOnIcon(iconIndex.Reel, iconIndex.Line));
            }

            // рисуем линии
            actions.Add(AddDrawableLines(_animationData.LinesBatch));

            // анимация 
            actions.Add(maxDuration > 0 ?
                new TimedAction(blink, maxDuration) :
                (AbstractIntervalAction)blink);

            // в конце, останавливаем анимации с иконок
            actions.AddRange(stopActions);

            // убираем линии
            actions.Add(new ClearLinesAction(LineRenderer));

            return new SequenceAction(actions);
        }
    }
}
