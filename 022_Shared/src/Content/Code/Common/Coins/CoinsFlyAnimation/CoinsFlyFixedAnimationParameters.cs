/*
 * Immutable inputs for a coin fly animation in a given container: the container, the balance
 * change and the real balance, which defaults to 0.
 */
using Evtero.Scene.V3;

namespace BRITEVEX.CoinsFlyAnimation.Api.Settings
{
    public class CoinsFlyFixedAnimationParameters
    {
        public readonly ContainerNode CoinsAnimationContainer;

        public readonly double CoinsDecreaseDelta;
        public readonly double CoinsRealBalance;

        public CoinsFlyFixedAnimationParameters(ContainerNode container, double balanceDelta, double realBalance = 0)
        {
            CoinsAnimationContainer = container;
            CoinsDecreaseDelta = balanceDelta;
            CoinsRealBalance = realBalance;
        }
    }
}
