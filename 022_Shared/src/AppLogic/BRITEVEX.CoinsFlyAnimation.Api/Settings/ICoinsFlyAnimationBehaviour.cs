/*
 * Contract for moving one coin node: Reset attaches a node and settings, UpdateCoin advances it by
 * a time delta, and IsAlive exposes its state.
 */
using Evtero.Scene.V3;

namespace BRITEVEX.CoinsFlyAnimation.Api.Settings
{
    public interface ICoinsFlyAnimationBehaviour
    {
        AbstractNode Coin { get; }
        
        bool IsAlive { get; }

        void Reset(AbstractNode coin, CoinsFlyAnimationSettings settings);

        void UpdateCoin(float delta);
    }
}
