/*
 * Moves a ReferenceSource from where it stood at construction to the destination node's world
 * position, converted into the holder's local space. Each interpolated value is written back to
 * source.Position. The target is read once in the constructor, so later moves of the destination
 * are not followed.
 */
using Evtero;
using Evtero.Actions.Interval;
using SM.AnimationActions.Common.ReferenceSource;

namespace BRITEVEX.Machines.Slots.Games.Common.ReferenceObject
{
    /// <summary>
    /// Перемещает объект в другой объект
    /// </summary>
    public class MoveReferenceToObject : InterpolateIntervalAction<Vector2D>
    {
        private readonly Vector2D _sourceVector;
        private readonly Vector2D _targetVectorSource;

        public MoveReferenceToObject(ReferenceSource source, 
            Evtero.Scene.V3.ContainerNode destinationObject,
            Evtero.Scene.V3.ContainerNode holder)
        {
            _sourceVector = source.Position;
            ValueChange += value => { source.Position = value; };
            _targetVectorSource =
                holder.TransformModel.InvertTransformVector(destinationObject.TransformModel.WorldTransform.Position);
        }

        public override void Begin()
        {
            // Restores the start captured at construction, so a restarted action begins there and
            // not where the last run ended.
            StartValue = _sourceVector;
            base.Begin();
        }

        protected override bool Update(float elapsedtime, float lastupdatetime)
        {
            EndValue = _targetVectorSource;
            return base.Update(elapsedtime, lastupdatetime);
        }
    }
}
