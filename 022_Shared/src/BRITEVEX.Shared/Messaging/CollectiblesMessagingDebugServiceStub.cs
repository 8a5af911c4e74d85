/*
 * Debug service implementation whose Start does nothing and returns an already completed task.
 */
using System.Threading.Tasks;
using Core.Utils;
using BRITEVEX.Shared.Collectibles;

namespace BRITEVEX.Shared.Messaging
{
    public class CollectiblesMessagingDebugServiceStub : ICollectiblesMessagingDebugService
    {
        public Task Start()
        {
            return TaskUtils.CompletedTask;
        }
    }
}
