/*
 * Holds the physics values for the ball animation. Every speed and the gravity value are the width
 * divided by a fixed divisor, so they grow in proportion to the width. Subclasses supply the
 * minimum vertical speed divisor and the radius coefficient.
 */
namespace BRITEVEX.Arena.Arena.LottoBonus.Animation
{
    public abstract class AnimatorConfiguration
    {
        /// <summary>
        /// These three coefficients are the same for every configuration and scale the ball radius
        /// in AnimatingBall.
        /// </summary>
        public readonly float CoefficientForX = 0.05f;
        public readonly float CoefficientForY = 0.8f;
        public readonly float CoefficientForDownY = -0.7f;
        public readonly float CoefficientForR;
        public readonly float StartSpeedY;
        public readonly float MaxSpeedY;
        public readonly float MinSpeedY;
        public readonly float SlowSpeedY;
        public readonly float MinSpeedX;
        public readonly float MaxSpeedX;
        public readonly float G;

        private const float StartSpeedYInternal = 514.976f;
        private const float MaxSpeedYInternal = -686.6347f;
        private const float SlowSpeedYInternal = 588.544f;
        private const float MinSpeedXInternal = -686.6347f;
        private const float MaxSpeedXInternal = 686.6347f;
        private const float GInternal = 105097.142f;

        /// <summary>
        /// MaxSpeedX and MinSpeedX are equal in size and opposite in sign; for width 686.6347 they
        /// are -1 and 1. Reset draws between them, so horizontal speed is spread evenly around
        /// zero.
        /// </summary>
        protected AnimatorConfiguration(float width, float minSpeedY, float coefficientForR)
        {
            CoefficientForR = coefficientForR;
            StartSpeedY = width / StartSpeedYInternal;
            MaxSpeedY = width / MaxSpeedYInternal;
            MinSpeedY = width / minSpeedY;
            SlowSpeedY = width / SlowSpeedYInternal;
            MaxSpeedX = width / MaxSpeedYInternal;
            MinSpeedX = width / MaxSpeedXInternal;
            G = width / GInternal;
        }
    }
}
