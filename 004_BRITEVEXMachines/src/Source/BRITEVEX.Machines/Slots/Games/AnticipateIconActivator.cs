/*
 * Plays a named animation on the icon that has stopped at a given reel and row of the reel engine.
 * Start first stops the reel remembered from the previous Start that was not yet stopped, then
 * animates the new icon and remembers its parameters. Stop walks every row of a reel so it ends
 * the animation whatever row it was started on. AnimationDuration reads the length from the icon
 * model by icon index, not from the stopped entity.
 */
using Evtero;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components.Infra;

namespace BRITEVEX.Machines.Slots.Games
{
    /// <summary>
    /// Активатор антисипации на стоящих иконках.
    /// </summary>
    class AnticipateIconActivator : IReelAnimationActivator
    {
        private readonly GameEnvironment _gameEnvironment;
        private readonly FastString _animationName;
        /// <summary>
        /// Read once from ReelConfig.LineCount; Stop uses it as the number of rows to clear on a
        /// reel.
        /// </summary>
        private readonly int _countRows;

        /// <summary>
        /// Parameters of the last Start; Stop sets it to null, so a Start after an explicit Stop
        /// does not stop anything again.
        /// </summary>
        private IReelActivatorParameters _previousParameters;

        public ReelEngine Engine { get; set; }

        public AnticipateIconActivator(GameEnvironment gameEnvironment, FastString animationName)
        {
            _gameEnvironment = gameEnvironment;
            _animationName = animationName;
            _countRows = _gameEnvironment.ReelConfig.LineCount;
        }

        public void Start(IReelActivatorParameters parameters)
        {
            // перед запуском анимации на новой катушке останавливаем предыдущую
            if (_previousParameters != null)
            {
                Stop(_previousParameters);
            }

            var icons = _gameEnvironment.ReelEngine.GetStopedEntity(parameters.ReelNumber, parameters.IconPosition);
            if (icons != null)
            {
                _gameEnvironment.ReelEngine.StartAnimation(icons, _animationName);
            }

            _previousParameters = parameters;
        }

        public void Stop(IReelActivatorParameters parameters)
        {
            // Missing entities come back as null and are skipped, so rows without a stopped icon
            // are harmless.
            for (int i = 0; i < _countRows; i++)
            {
                var icons = _gameEnvironment.ReelEngine.GetStopedEntity(parameters.ReelNumber, i);
                if (icons != null)
                {
                    _gameEnvironment.ReelEngine.StopAnimation(icons, _animationName);
                }
            }

            _previousParameters = null;
        }

        public float AnimationDuration(IReelActivatorParameters parameters)
        {
            // Looks up by IconIndex, so the duration depends on the icon kind; it is 0 when the
            // icon or the animation is missing.
            var icon = _gameEnvironment.IconModel.Icon(parameters.ReelNumber, parameters.IconIndex, true);
            if (icon != null)
            {
                Evtero.Actions.AbstractIntervalAction anim;
                if (icon.Actions.TryGetValue(_animationName, out anim))
                    return anim.Duration;
            }
            return 0f;
        }
    }
}
