/*
 * Interpolates a ReferenceSource from its position at construction to a fixed point, converted
 * once into the holder's local space. Each value is written into source.Position.
 */
using Evtero;
using Evtero.Actions.Interval;
using SM.AnimationActions.Common.ReferenceSource;

namespace BRITEVEX.Machines.Slots.Games.Common.ReferenceObject
{
    public class MoveReferenceToPosition : InterpolateIntervalAction<Vector2D>
    {
        private readonly Vector2D _sourceVector;
        private readonly Vector2D _targetVectorSource;

        public MoveReferenceToPosition(ReferenceSource source,
            Vector2D destinationPosition,
            Evtero.Scene.V3.ContainerNode holder)
        {
            _sourceVector = source.Position;
            ValueChange += value => { source.Position = value; };
            _targetVectorSource = holder.TransformModel.InvertTransformVector(destinationPosition);
        }

        public override void Begin()
        {
            StartValue = _sourceVector;
            base.Begin();
        }

        protected override bool Update(float elapsedtime, float lastupdatetime)
        {
            // EndValue is set again on every update, but always to the target fixed in the
            // constructor.
            EndValue = _targetVectorSource;
            return base.Update(elapsedtime, lastupdatetime);
        }
    }
}
