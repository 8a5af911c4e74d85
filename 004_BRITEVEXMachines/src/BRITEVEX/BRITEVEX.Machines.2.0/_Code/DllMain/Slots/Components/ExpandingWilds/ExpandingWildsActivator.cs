/*
 * Starts and stops expand and loop animations, with their sounds, on icons of stopped reels.
 * Engine must be set before Start, Stop or AnimationDuration is called, because each of them
 * resolves entities through it. An animation number of int.MaxValue selects the loop action, and
 * any other number selects the expand action. The work is delegated to
 * ExpandingWildsReelEngine.StartAnimation and StopAnimation.
 */
using Evtero;
using ReelsEngine;
using ReelsEngine.Activators;

namespace BRITEVEX.Machines.Slots.Components.ExpandingWilds
{
    internal class ExpandingWildsActivator : IReelAnimationActivator
    {
        private readonly ExpandingWildsIconModel _iconModel;
        private ExpandingWildsReelEngine _expandingWildsEngine;
        private ReelEngine _engine;

        public ReelEngine Engine
        {
            get { return _engine; }
            set
            {
                _engine = value;
                // The cast throws InvalidCastException for any engine that is not an
                // ExpandingWildsReelEngine. A null engine leaves both fields null.
                _expandingWildsEngine = (ExpandingWildsReelEngine) _engine;
            }
        }

        public ExpandingWildsActivator(ExpandingWildsIconModel iconModel)
        {
            _iconModel = iconModel;
        }

        public void Start(IReelActivatorParameters parameters)
        {
            var entity = Engine.GetStopedEntity(parameters.ReelNumber, parameters.IconPosition);
            if (entity != null)
            {
                var animationName = GetAnimationName(parameters.AnimationNumber);
                _expandingWildsEngine.StartAnimation(entity, animationName);
                // Only the expand action plays the icon sound; starting the loop action stays
                // silent.
                if (animationName == _iconModel.NameConvention.GetExpandActionName())
                {
                    var sound = _iconModel.GetIconSound(parameters.IconIndex);
                    if (sound != null) sound.Play();
                }
            }
            
        }

        public void Stop(IReelActivatorParameters parameters)
        {
            var animationName = GetAnimationName(parameters.AnimationNumber);
            var entity = Engine.GetStopedEntity(parameters.ReelNumber, parameters.IconPosition);
            if (entity != null)
            {
                _expandingWildsEngine.StopAnimation(entity, animationName);
                // The icon sound is stopped for both the expand and loop actions, whenever the
                // entity exists.
                var sound = _iconModel.GetIconSound(parameters.IconIndex);
                if (sound != null) sound.Stop();
            }
            // After the named animation stops, each stopped entity on the same reel at positions 0
            // through LineCount − 1 also gets StopAnimation with an empty name. This runs even
            // when the entity at the given position is null.
            for (int i = 0; i < _engine.ReelConfig.LineCount;i++ )
            {
                entity = Engine.GetStopedEntity(parameters.ReelNumber, i);
                if (entity != null) _expandingWildsEngine.StopAnimation(entity, string.Empty);
            }
        }

        public float AnimationDuration(IReelActivatorParameters parameters)
        {
            var animationName = GetAnimationName(parameters.AnimationNumber);
            var icon = _iconModel.Icon(parameters.IconIndex, parameters.IconPosition, animationName);
            // A missing icon reports a duration of 0.
            if (icon == null) return 0;
            return icon.Actions[animationName].Duration;
        }

        private string GetAnimationName(int animationNumber)
        {
            // For example, int.MaxValue gives the loop name, while 0 or 1 gives the expand name.
            return animationNumber == int.MaxValue
                ? _iconModel.NameConvention.GetLoopActionName()
                : _iconModel.NameConvention.GetExpandActionName();
        }
    }
}
