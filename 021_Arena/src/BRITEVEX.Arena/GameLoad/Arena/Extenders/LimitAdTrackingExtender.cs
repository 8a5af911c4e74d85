/*
 * Sends the limit-ad-tracking state through platform event streaming and awaits it, so a failed
 * send fails this load node.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Utils.TaskResultNode;
using BRITEVEX.Analytics;

namespace BRITEVEX.Arena.Load.Extenders
{
    public class LimitAdTrackingExtender : TaskResultNodeBase
    {
        private readonly IPlatformEventStreaming _platformEventStreaming;

        public LimitAdTrackingExtender(IPlatformEventStreaming platformEventStreaming)
        {
            _platformEventStreaming = platformEventStreaming;
        }

        public override async Task Execute()
        {
            await _platformEventStreaming.SendLimitAdTracking();
        }
    }
}
