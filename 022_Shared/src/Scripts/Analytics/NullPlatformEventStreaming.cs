/*
 * No-op platform event streaming; its limit-ad-tracking call returns an already completed task.
 */
using System.Threading.Tasks;
using Core.Utils;

namespace BRITEVEX.Analytics
{
    public class NullPlatformEventStreaming : IPlatformEventStreaming
    {
        public Task SendLimitAdTracking()
        {
            return TaskUtils.CompletedTask;
        }
    }
}
