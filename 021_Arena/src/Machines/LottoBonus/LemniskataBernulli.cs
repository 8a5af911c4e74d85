/*
 * Steps along a lemniscate of Bernoulli scaled by c√2. Each GetNextPoint returns the point at
 * Current and then advances Current by 2π/time, so time calls trace one full figure eight.
 */
using System;

namespace BRITEVEX.Arena.Arena.LottoBonus
{
    public class LemniskataBernulli
    {
        private const double Sqrt2 = 1.414213538169860839843750;

        private readonly int _c;

        private double _delta;

        public double Current { get; private set; }

        /// <summary>
        /// The default start of 3π/2 gives cos 0, so the first point is the crossing (0, 0).
        /// </summary>
        public LemniskataBernulli(int c, int time, double start = 3 * Math.PI / 2)
        {
            _c = c;
            Current = start;
            SetTime(time);
        }

        public void SetTime(int time)
        {
            _delta = Math.PI * 2 / time;
        }

        public Tuple<double, double> GetNextPoint()
        {
            var cos = Math.Cos(Current);
            var sin = Math.Sin(Current);
            var div = sin * sin + 1;
            var x = _c * Sqrt2 * cos / div;
            var y = _c * Sqrt2 * cos * sin / div;
            Current += _delta;

            return new Tuple<double, double>(x, y);
        }
    }
}
