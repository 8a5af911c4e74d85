/*
 * Returns a UI control that animates the given coin count.
 */
using SYDENOR.Common.UI;

namespace BRITEVEX.CommonViews.CoinsAnimation
{
    public interface ICoinsAnimationProvider
    {
        UIControlV3 GetAnimation(double count);
    }
}
