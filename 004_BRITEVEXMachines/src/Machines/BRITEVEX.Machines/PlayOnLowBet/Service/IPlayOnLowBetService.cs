/*
 * Tracks whether the out-of-money prompt showed this session and requests coins asynchronously,
 * yielding a double.
 */
using System.Threading.Tasks;

namespace BRITEVEX.Machines.PlayOnLowBet.Service
{
    public interface IPlayOnLowBetService
    {
        bool IsRunOutMoneyShownThisSession { get; }
        void RunOutOfMoneyShown();
        Task<double> RequestCoins();
    }
}
