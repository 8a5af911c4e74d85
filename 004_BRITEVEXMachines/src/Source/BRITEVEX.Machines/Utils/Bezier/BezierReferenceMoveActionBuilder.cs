/*
 * Builds a quadratic or cubic Bezier move action from a target, a start point, an end point and a
 * duration. Control points are derived from optional parameter pairs through
 * BezierMoveActionUtils. Without a second pair the result is quadratic. Without any pair, the
 * first control point uses (0.5, 0.5): half the distance, half a degree off the straight line.
 * Build recomputes the points on every call, so parameters can be changed between builds.
 */
using Evtero;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Common.ReferenceObject;

namespace BRITEVEX.Machines.Utils.Bezier
{
    public class BezierReferenceMoveActionBuilder
    {
        private readonly IResourcePositionWrapper _source;
        private readonly Vector2D _startPoint;
        private readonly Vector2D _endPoint;
        private readonly int _duration;

        /// <summary>
        /// Vector2D.Infinity marks a pair as unset; a pair counts as unset if either coordinate is
        /// infinite.
        /// </summary>
        private Vector2D _firstPointParams = Vector2D.Infinity;
        private Vector2D _secondPointParams = Vector2D.Infinity;

        private Vector2D _firstMiddlePoint;
        private Vector2D _secondMiddlePoint;

        public BezierReferenceMoveActionBuilder(AbstractNode node, Vector2D startPoint, Vector2D endPoint, int duration)
            : this(new NodePositionWrapper(node), startPoint, endPoint, duration)
        { }

        public BezierReferenceMoveActionBuilder(ReferenceSource source, Vector2D startPoint, Vector2D endPoint, int duration)
            : this(new ResourceReferencePositionWrapper(source), startPoint, endPoint, duration)
        { }

        public BezierReferenceMoveActionBuilder(IResourcePositionWrapper source, Vector2D startPoint, Vector2D endPoint, int duration)
        {
            _source = source;
            _startPoint = startPoint;
            _endPoint = endPoint;
            _duration = duration;
        }

        /// <summary>
        /// Sets only the first pair; a second pair set earlier remains, so Build still makes a
        /// cubic action.
        /// </summary>
        public void WithParams(Vector2D firstPointParams)
        {
            _firstPointParams = firstPointParams;
        }

        public void WithParams(Vector2D firstPointParams, Vector2D secondPointParams)
        {
            _firstPointParams = firstPointParams;
            _secondPointParams = secondPointParams;
        }

        public AbstractBezierMoveAction Build()
        {
            CalculateMiddlePoints();
            AbstractBezierMoveAction result;

            // The second point is Infinity exactly when no usable second pair was given, which
            // gives a three-point curve.
            if (float.IsInfinity(_secondMiddlePoint.X) || float.IsInfinity(_secondMiddlePoint.Y))
            {
                result = new QuadraticBezierMoveAction(_source, _duration, _startPoint, _firstMiddlePoint, _endPoint);
            }
            else
            {
                result = new CubicBezierMoveAction(_source, _duration, _startPoint, _firstMiddlePoint, _secondMiddlePoint, _endPoint);
            }
            return result;
        }

        private void CalculateMiddlePoints()
        {
            if (float.IsInfinity(_firstPointParams.X) || float.IsInfinity(_firstPointParams.Y))
            {
                _firstMiddlePoint = BezierMoveActionUtils.GetMiddlePointsByParams(_startPoint, _endPoint, new Vector2D(0.5f, 0.5f));
            }
            else
            {
                _firstMiddlePoint = BezierMoveActionUtils.GetMiddlePointsByParams(_startPoint, _endPoint, _firstPointParams);
            }

            if (float.IsInfinity(_secondPointParams.X) || float.IsInfinity(_secondPointParams.Y))
            {
                _secondMiddlePoint = Vector2D.Infinity;
            }
            else
            {
                _secondMiddlePoint = BezierMoveActionUtils.GetMiddlePointsByParams(_startPoint, _endPoint, _secondPointParams);
            }
        }
    }
}
