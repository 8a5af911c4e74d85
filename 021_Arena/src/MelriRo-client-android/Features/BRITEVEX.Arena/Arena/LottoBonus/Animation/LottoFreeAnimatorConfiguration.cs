/*
 * Free variant: passes the vertical speed divisor -179.1221 and radius coefficient -0.6 to the
 * width-scaled base configuration.
 */
namespace BRITEVEX.Arena.Arena.LottoBonus.Animation
{
    public class LottoFreeAnimatorConfiguration : AnimatorConfiguration
    {
        private const float MinSpeedYInternal = -179.1221f;

        private const float CoefficientForRInternal = -0.6f;
        public LottoFreeAnimatorConfiguration(float width) : base(width, MinSpeedYInternal, CoefficientForRInternal)
        { }
    }
}
