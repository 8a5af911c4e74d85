/*
 * Base for animations that move a position along a Bezier curve given by its control points. On
 * Begin, the first and last points become the start and end values, and the target is placed at
 * the start at once. Subclasses compute the intermediate positions from the stored points, and
 * every value is written through the position wrapper. Begin throws if no points were passed,
 * since First() needs at least one.
 */
using System.Linq;
using Evtero;
using Evtero.Ext.Actions;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Utils.Bezier
{
    public abstract class AbstractBezierMoveAction : AnimatePropertyAction<Vector2D>
    {
        protected readonly Vector2D[] Points;
        private readonly IResourcePositionWrapper _posWrapper;

        protected AbstractBezierMoveAction(IResourcePositionWrapper posWrapper, int duration, params Vector2D[] points)
        {
            _posWrapper = posWrapper;
            DurationInMilliseconds = duration;
            Points = points;
        }

        public override void Begin()
        {
            StartValue = Points.First();
            EndValue = Points.Last();
            SetValue(StartValue);
            base.Begin();
        }

        protected override void SetValue(Vector2D value)
        {
            _posWrapper.Position = value;
        }

        protected override int Compare(Vector2D v1, Vector2D v2)
        {
            return !v1.Equals(v2) ? -1 : 0;
        }
    }
}
