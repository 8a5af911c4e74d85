/*
 * Premium variant: passes the vertical speed divisor -192.1053 and radius coefficient -0.9 to the
 * width-scaled base configuration.
 */
namespace BRITEVEX.Arena.Arena.LottoBonus.Animation
{
    public class LottoPremiumAnimatorConfiguration : AnimatorConfiguration
    {
        private const float MinSpeedYInternal = -192.1053f;

        private const float CoefficientForRInternal = -0.9f;

        public LottoPremiumAnimatorConfiguration(float width) : base(width, MinSpeedYInternal, CoefficientForRInternal)
        { }
    }
}
