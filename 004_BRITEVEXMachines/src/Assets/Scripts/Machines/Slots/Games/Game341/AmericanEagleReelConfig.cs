/*
 * Wraps another reel config and forwards every value to it except the stop easing, which is
 * replaced for every reel by one fixed ease-in-out curve.
 */
using System;
using ReelsEngine;
using Evtero;

namespace BRITEVEX.Machines.Slots.Games.Game341
{
    internal class AmericanEagleReelConfig : IReelsConfig
    {
        private IReelsConfig _parentConfig;

        public AmericanEagleReelConfig(IReelsConfig parentConfig)
        {
            _parentConfig = parentConfig;
        }

        public Vector2D SlotSize
        {
            get { return _parentConfig.SlotSize; }
        }

        public Vector2D SymbolSize
        {
            get { return _parentConfig.SymbolSize; }
        }

        public Vector2D Offset
        {
            get { return _parentConfig.Offset; }
        }

        public float FPS
        {
            get { return _parentConfig.FPS; }
        }

        public int ReelCount
        {
            get { return _parentConfig.ReelCount; }
        }

        public int LineCount
        {
            get { return _parentConfig.LineCount; }
        }

        public Func<float, float, float, float> GetStartEasing(int reelIndex)
        {
            return _parentConfig.GetStartEasing(reelIndex);
        }

        public Func<float, float, float, float> GetStopEasing(int reelIndex)
        {
            // reelIndex is ignored, so all reels stop with the same curve.
            return AmericanEagleEaseInOut;
        }
        
        /// <summary>
        /// r is doubled and split into two halves; at r 0, 0.5 and 1 the result is x0, x0 + dx/2
        /// and x0 + dx. With factor 1.958645 (2.70158 × 0.725), r 0.25 gives about x0 − 0.06·dx,
        /// dipping below the start. r 0.75 gives about x0 + 1.06·dx, passing the end before
        /// settling.
        /// </summary>
        private static float AmericanEagleEaseInOut(float r, float x0, float dx)
        {
            var overshot = 2.70158f;
            r *= 2;

            if (r < 1)
            {
                var l = dx / 2;
                var p = r * r;
                var a = overshot * .725f;
                overshot = a;
                return l * (p * ((a + 1) * r - overshot)) + x0;
            }

            var u = (r -= 2);
            var e = dx / 2;
            var d = u * r;
            var n = overshot * .725f;
            overshot = n;
            return e * (d * ((n + 1) * r + overshot) + 2) + x0;
        }
    }
}
