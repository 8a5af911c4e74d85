/*
 * Starts keyed funnels and reports the last key, the average duration in seconds, and the stored
 * info per key.
 */
using BRITEVEX.FunnelService.Model;

namespace BRITEVEX.FunnelService.Contracts
{
    public interface ITrackFunnelService {
        IFunnel StartFunnel(string funnelKey);
        string GetLastFunnelKey();
        float GetAvgFunnelDurationSec(string funnelKey);
        FunnelInfo GetFunnelInfo(string funnelKey);
    }
}
