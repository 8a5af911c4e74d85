/*
 * Moves a target along a cubic Bezier curve with four control points, p0 being the start and p3
 * the end. Constructors accept a scene node, a reference source or any position wrapper. Each new
 * value evaluates the curve at elapsed time divided by duration, e.g. 250 ms into a 1000 ms action
 * gives t = 0.25.
 */
using Evtero;
using Evtero.Ext.BezierInterpolations;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Common.ReferenceObject;

namespace BRITEVEX.Machines.Utils.Bezier
{
    public class CubicBezierMoveAction : AbstractBezierMoveAction
    {
        public CubicBezierMoveAction(AbstractNode node, int duration, Vector2D p0, Vector2D p1, Vector2D p2, Vector2D p3)
            : base(new NodePositionWrapper(node), duration, p0, p1, p2, p3)
        { }

        public CubicBezierMoveAction(ReferenceSource refSource, int duration, Vector2D p0, Vector2D p1, Vector2D p2, Vector2D p3)
            : base(new ResourceReferencePositionWrapper(refSource), duration, p0, p1, p2, p3)
        { }

        public CubicBezierMoveAction(IResourcePositionWrapper posWrapper, int duration, Vector2D p0, Vector2D p1, Vector2D p2, Vector2D p3)
            : base(posWrapper, duration, p0, p1, p2, p3)
        { }

        protected override Vector2D GetNewValue(float elapsedtime)
        {
            return Cubic.CalculateBezierPoint(elapsedtime / DurationInMilliseconds, Points[0], Points[1], Points[2], Points[3]);
        }
    }
}
