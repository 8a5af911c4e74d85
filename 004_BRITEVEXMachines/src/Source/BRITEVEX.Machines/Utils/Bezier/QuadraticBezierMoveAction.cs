/*
 * Moves a target along a quadratic Bezier curve from p0 through control point p1 to p2. One
 * constructor takes an Evtero.Scene scene object and a float duration, which the cast truncates to
 * whole milliseconds (500.9 becomes 500). Each new value evaluates the curve at elapsed time
 * divided by duration, e.g. 300 ms into a 600 ms action gives t = 0.5.
 */
using Evtero;
using Evtero.Ext.BezierInterpolations;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Common.ReferenceObject;

namespace BRITEVEX.Machines.Utils.Bezier
{
    public class QuadraticBezierMoveAction : AbstractBezierMoveAction
    {
        public QuadraticBezierMoveAction(AbstractNode node, int duration, Vector2D p0, Vector2D p1, Vector2D p2)
            : base(new NodePositionWrapper(node), duration, p0, p1, p2)
        { }

        public QuadraticBezierMoveAction(Evtero.Scene.SceneObject sceneObject, float duration, Vector2D p0, Vector2D p1, Vector2D p2)
            : base(new SceneObjectPositionWrapper(sceneObject), (int)duration, p0, p1, p2)
        { }

        public QuadraticBezierMoveAction(ReferenceSource refSource, int duration, Vector2D p0, Vector2D p1, Vector2D p2)
            : base(new ResourceReferencePositionWrapper(refSource), duration, p0, p1, p2)
        { }

        public QuadraticBezierMoveAction(IResourcePositionWrapper posWrapper, int duration, Vector2D p0, Vector2D p1, Vector2D p2)
            : base(posWrapper, duration, p0, p1, p2)
        { }

        protected override Vector2D GetNewValue(float elapsedtime)
        {
            return Quadratic.CalculateBezierPoint(elapsedtime / DurationInMilliseconds, Points[0], Points[1], Points[2]);
        }
    }
}
