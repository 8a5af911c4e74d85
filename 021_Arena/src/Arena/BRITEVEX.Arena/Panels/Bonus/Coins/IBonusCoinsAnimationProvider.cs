/*
 * Coins animation provider that builds the two phases of the bonus coins animation, the second
 * phase taking the coin count, and has a settable animation type.
 */
namespace BRITEVEX.Arena.Panels.Bonus.Coins
{
    using SYDENOR.Common.UI;

    using BRITEVEX.CommonViews.CoinsAnimation;

    public interface IBonusCoinsAnimationProvider : ICoinsAnimationProvider
    {
        UIControlV3 GetPhaseOneAnimation();

        UIControlV3 GetPhaseTwoAnimation(double coinsCount);

        BonusCoinsAnimationType BonusCoinsAnimationType { get; set; }
    }
}
