/*
 * Asynchronous lookup of a coins-per-dollar rate for one CoinsPerDollarType source.
 */
using System.Threading.Tasks;

namespace BRITEVEX.Machines.CoinsPerDollar.Service
{
    public interface ICoinsPerDollarService
    {
        Task<double> GetCoinsPerDollar(CoinsPerDollarType type);
    }
}
