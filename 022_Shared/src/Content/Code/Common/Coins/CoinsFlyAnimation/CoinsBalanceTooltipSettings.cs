/*
 * Immutable options for a coins balance tooltip update: the balance change, the real balance
 * (default 0), an optional container to show it in automatically, and an auto-hide flag.
 */
using Evtero.Scene.V3;

namespace BRITEVEX.CoinsFlyAnimation.Api.Settings
{
    public class CoinsBalanceTooltipUpdateParameters
    {
        public readonly ContainerNode AutoShowContainer;
        public readonly bool AutoHide;

        public readonly double CoinsDecreaseDelta;
        public readonly double CoinsRealBalance;

        public CoinsBalanceTooltipUpdateParameters(double balanceDelta, double realBalance = 0, ContainerNode autoShowContainer = null, bool autoHide = false)
        {
            CoinsDecreaseDelta = balanceDelta;
            CoinsRealBalance = realBalance;
            AutoShowContainer = autoShowContainer;
            AutoHide = autoHide;
        }
    }
}
