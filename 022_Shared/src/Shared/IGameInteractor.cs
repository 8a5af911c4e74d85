/*
 * Drives a machine's spins: it checks and counts remaining spins, spins with cancellation and
 * refreshes the balance. It also reads the prize count, the coin and gem balances, and the
 * multiplier values.
 */
using System.Threading;
using System.Threading.Tasks;
using Evtero;
namespace BRITEVEX.FeatureMachineCommon.Game.Interactor
{
    public interface IGameInteractor
    {
        int SpinsLeft { get; }
        int MultiplierCountValue { get; }
        int MultiSpinLimit { get; }
        int MultiplicationValue { get; }

        bool HasSpins();
        Task<Unit> Spin(CancellationToken stopToken);
        Task UpdateBalance();
        int GetPrizesCount();
        double GetCoinsBalance();
        double GetGemsBalance();
    }
}
