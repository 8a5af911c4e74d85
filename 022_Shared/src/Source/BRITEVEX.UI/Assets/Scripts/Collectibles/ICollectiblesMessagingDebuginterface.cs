/*
 * Debug service contract with a single awaitable, argument-less Start.
 */
using System.Threading.Tasks;

namespace BRITEVEX.Shared.Collectibles
{
    public interface ICollectiblesMessagingDebugService
    {
        Task Start();
    }
}
