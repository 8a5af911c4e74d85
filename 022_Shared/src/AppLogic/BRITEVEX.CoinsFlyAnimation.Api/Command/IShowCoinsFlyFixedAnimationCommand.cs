/*
 * Command contract that plays a fixed coin-fly animation from its parameters and completes with a
 * Unit result.
 */
using System.Threading.Tasks;
using BRITEVEX.CoinsFlyAnimation.Api.Settings;

namespace BRITEVEX.CoinsFlyAnimation.Api.Command
{
    public interface IShowCoinsFlyFixedAnimationCommand
    {
        Task<Evtero.Unit> Execute(CoinsFlyFixedAnimationParameters data);
    }
}
