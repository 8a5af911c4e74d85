/*
 * A started funnel that completes and returns its funnel info.
 */
using BRITEVEX.FunnelService.Model;

namespace BRITEVEX.FunnelService.Contracts
{
    public interface IFunnel {
        FunnelInfo Complete();
    }
}
