/*
 * Supplies the shared balance object and an async fetch of the current balance whose nullable
 * result callers must check for null before use.
 */
using System.Threading.Tasks;

namespace BRITEVEX.Contracts.Balance
{
    public interface IBalanceProvider
    {
        Task<double?> FetchActualBalance();
        IBalance Balance { get; }
    }
}
