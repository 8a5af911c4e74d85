/*
 * Blends every start position with every end position by one shared interval and returns a flat
 * array with one result per pair.
 */
namespace BRITEVEX.Machines.Slots.Components.Promotions.Progressive
{
    using Evtero;

    public class IntervalToVectorsInterpolator
    {
        private readonly Vector2D[] _from;
        private readonly Vector2D[] _to;

        private readonly Vector2D[] _positions;
        public IntervalToVectorsInterpolator(Vector2D[] fromPositions, Vector2D toPosition)
            : this(
                fromPositions,
                new[] { toPosition })
        {
        }

        public IntervalToVectorsInterpolator(Vector2D fromPosition, Vector2D[] toPositions)
            : this(
                new[] { fromPosition },
                toPositions)
        {
        }

        public IntervalToVectorsInterpolator(Vector2D[] fromPositions, Vector2D[] toPositions)
        {
            _from = fromPositions;
            _to = toPositions;

            // Sized once: with 2 starts and 3 ends it holds 6 results.
            _positions = new Vector2D[_from.Length * _to.Length];
        }

        public Vector2D[] Interpolate(float interval)
        {
            for (int i = 0; i < _from.Length; i++)
            {
                for (int j = 0; j < _to.Length; j++)
                {
                    var start = _from[i];
                    var end = _to[j];
                    // Pair (i, j) lands at _to.Length * i + j, so start 1 with end 2 of three ends
                    // fills index 5.
                    Vector2D.LinearInterpolation(ref start, ref end, interval, out _positions[_to.Length * i + j]);
                }
            }
            // The same array is returned and overwritten on every call.
            return _positions;
        }
    }
}
