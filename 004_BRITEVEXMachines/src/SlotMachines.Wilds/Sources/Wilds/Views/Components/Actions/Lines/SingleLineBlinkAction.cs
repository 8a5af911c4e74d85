/*
 * Wild-aware blink for one win line. Build starts the animation on each animated icon and draws
 * the line batch. It then blinks, limited to the chosen duration when that is positive, stops the
 * animation on every icon position in the batch and clears the lines. Entries not marked animated
 * but holding a wild icon take the duration from the wild activator's cycle animation. After that,
 * icon durations are ignored. SingleLineSoundBlinkAction wraps this with a sound picked from the
 * line's first non-wild icon.
 */
namespace BRITEVEX.Machines.Slots.Components.Actions.ExpandableWilds
{
	using System.Collections.Generic;
    using System.Linq;
    using global::Evtero;
    using global::Evtero.Actions;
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

	/// <summary>
	/// Создаёт пульсацию активной выйгрышной линии
	/// </summary>
	internal class SingleLineBlinkAction : Lines.SingleLineBlinkAction
	{
        private readonly AnimationLinesDataItem _animationData;
        private readonly List<int> _wildIcons;
        private readonly IReelAnimationActivator _wildActivator;
        /// <summary>
        /// Once a wild entry sets this, later icons cannot change maxDuration. It is a field, so it
        /// stays set if Build runs again.
        /// </summary>
        private bool _ignoreIconDuration;

		public SingleLineBlinkAction(
			ReelEngine engine,
			IEnumerable<Line> winLines,
			ILineModel lineModel,
			IReelsLinesObject lineRenderer,
			ISpinConfig config,
			FastString animation,
			AnimationLinesDataItem animationData,
			List<int> wildIcons,
			IReelAnimationActivator wildActivator)
			: base(engine, winLines, lineModel, lineRenderer, config, animation, animationData)
        {
            _animationData = animationData;
            _wildIcons = wildIcons;
			_wildActivator = wildActivator;
		}

        protected override AbstractIntervalAction Build()
        {
            var actions = new List<AbstractIntervalAction>();
            // запускаем анимации на активных иконках
            // выбираем максимальную длительность, чтобы зациклить анимацию линии на это же время
            float maxDuration = 0;

            var blink = new LineBlinkAction(
                LineRenderer,
                Config.BlinkDuration,
                Config.BlinkIterations);

            foreach (IconIndex iconIndex in _animationData.IconsBatch)
            {
                if (!iconIndex.IsAnimated)
                {
                    if (_wildIcons.Contains(iconIndex.DrawableIndex))
                    {
                        // This is a plain assignment, not a maximum. A wild entry replaces any
                        // earlier icon duration: an icon at 1.5 followed by a wild at 0.8 gives
                        // 0.8. A later icon at 3.0 is then ignored because of the flag.
                        maxDuration = _wildActivator.AnimationDuration(new ReelActivatorParameters(iconIndex.Reel, iconIndex.Line, iconIndex.DrawableIndex, WildActivator.CycleAnimation));
                        _ignoreIconDuration = true;
                    }
                    // Non-animated entries never get a start action.
                    continue;
                }
                // The icon is looked up at index 0 with its drawable id. Its action under the
                // empty name supplies the duration.
                var icon = Engine.IconModel.Icon(0, iconIndex.DrawableIndex);
                AbstractIntervalAction action;
                if (icon != null && icon.Actions.TryGetValue(FastString.Empty, out action) && action.Duration > maxDuration && !_ignoreIconDuration)
                {
                    maxDuration = action.Duration;
                }
                actions.Add(StartAnimationOnIcon(iconIndex.Reel, iconIndex.Line));
            }

            // рисуем линии
            actions.Add(AddDrawableLines(_animationData.LinesBatch));

            // анимация 
            actions.Add(maxDuration > 0 ? 
                new TimedAction(blink, maxDuration) :
                (AbstractIntervalAction)blink);

            // в конце, останавливаем анимации с иконок
            actions.AddRange(
                _animationData.IconsBatch.Select(iconIndex => 
                    StopAnimationOnIcon(iconIndex.Reel, iconIndex.Line)));

            // убираем линии
            actions.Add(new BRITEVEX.Machines.Slots.Components.Actions.Lines.ClearLinesAction(LineRenderer));

            return new SequenceAction(actions);
		}
    }

    /// <summary>
    /// Создаёт пульсацию активной выйгрышной линии и проигрывает музыку относящиеся к этой линии
    /// </summary>
    internal class SingleLineSoundBlinkAction : SingleLineBlinkAction
    {
        private BaseSoundSceneObject _sound;


		public SingleLineSoundBlinkAction(
			ReelEngine engine,
			IEnumerable<Line> winLines,
			ILineModel lineModel,
			IReelsLinesObject lineRenderer,
			ISpinConfig config,
			FastString animation,
			AnimationLinesDataItem animationData,
			List<int> wildIcons,
			IReelAnimationActivator wildActivator)
            : base(engine, winLines, lineModel, lineRenderer, config, animation, animationData, wildIcons, wildActivator)
        {
            // Except drops wild ids and duplicates. The first remaining drawable chooses the
            // sound. If every entry is wild, the first batch entry is used, so the batch must not
            // be empty.
            var icons = animationData.IconsBatch.Select(p => p.DrawableIndex).Except(wildIcons).ToList();
            int iconIndex = icons.Count > 0 ? icons[0] : animationData.IconsBatch[0].DrawableIndex;
            _sound = engine.IconModel.GetIconSound(iconIndex);
        }

        protected override AbstractIntervalAction Build()
        {
            // The line's sound starts before the blink sequence and is stopped after the lines are
            // cleared.
            return new SequenceAction(
                new PlaySoundAction(_sound),
                base.Build(),
                new StopSoundAction(_sound));
        }
    }
}
