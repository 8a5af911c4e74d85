/*
 * Chain-priority variant whose respin end is never reported, so the RespinEnd branch is never
 * taken. A spin with respins left still skips through IsRespin. The spin after it falls through to
 * the later branches, usually the plain spin-end conditions.
 */
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Machines.Bind;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.CommonViews.Items;
using BRITEVEX.Machines.Slots.Components.Composite;

namespace BRITEVEX.Machines.Slots.Components.HigherMaxBet
{
    public class HmbChainPriorityRespinController : HmbChainPriorityController
    {
        public HmbChainPriorityRespinController(UIFactory uiFactory, CommandFactory commandFactory, IOverlayFactory loadingOverlayFactory, IRemoteAssetsHandler assetsHandler, 
            Navigator navigator, IHmbTracker hmbTracker, HmbResourceComponent hmbResourceTracker) : base(uiFactory,
            commandFactory, loadingOverlayFactory, assetsHandler, navigator, hmbTracker, hmbResourceTracker)
        {
        }

        protected override bool IsRespinsEnd(Networking.Model.SpinResponseEx cr, Networking.Model.SpinResponseEx pr)
        {
            // The feature-states respin controller overrides this again with its own last-respin
            // check.
            return false;
        }
    }
}
