/*
 * Chain-priority variant that also treats a response with SurpriseType 1 as a scatter, so
 * GetRequiredCondition returns Skip for it. All other behavior is inherited.
 */
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Machines.Bind;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.CommonViews.Items;

namespace BRITEVEX.Machines.Slots.Components.HigherMaxBet
{
    public class HmbChainPrioritySurpriseTypeScatterController : HmbChainPriorityController
    {
        public HmbChainPrioritySurpriseTypeScatterController(UIFactory uiFactory, CommandFactory commandFactory, IOverlayFactory loadingOverlayFactory, IRemoteAssetsHandler assetsHandler, Navigator navigator, IHmbTracker hmbTracker, HmbResourceComponent hmbResourceTracker) : base(uiFactory, commandFactory, loadingOverlayFactory, assetsHandler, navigator, hmbTracker, hmbResourceTracker)
        {
        }

        protected override bool IsScatter(Machines.Networking.Model.SpinResponseEx cr)
        {
            // Because scatter is tested first, this match wins over the free-spin, bonus and
            // respin branches.
            return base.IsScatter(cr) || cr.SurpriseType == 1;
        }
    }
}
