/*
 * Scene that accepts a coin amount as a double.
 */
namespace BRITEVEX.Shared.Panels.UI
{
    public interface ICoinsAnimationScene
    {
        void SetCoins(double coins);
    }
}
