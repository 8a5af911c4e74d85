/*
 * Debug service that does nothing: Start returns an already completed task.
 */
using System.Threading.Tasks;
using Core.Utils;

namespace BRITEVEX.Messaging
{
    public class RenvatraMessagingDebugServiceStub : IRenvatraMessagingDebugService
    {
        public Task Start()
        {
            return TaskUtils.CompletedTask;
        }
    }
}
