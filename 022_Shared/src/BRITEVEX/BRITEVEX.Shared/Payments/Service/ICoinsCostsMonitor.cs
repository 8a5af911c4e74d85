/*
 * Async source of coin costs as an array of doubles, with an Updated event.
 */
using System;
using System.Threading.Tasks;

namespace BRITEVEX.Shared.Payments.Service
{
    public interface ICoinsCostsMonitor
    {
        event Action Updated;
        Task<double[]> GetCoinsCosts();
        
    }
}
