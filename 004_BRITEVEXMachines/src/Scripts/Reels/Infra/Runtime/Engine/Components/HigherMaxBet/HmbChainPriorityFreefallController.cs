/*
 * Chain-priority variant that returns Skip for every response the base classifies under free
 * spins. No conditions are required while free spins run or on the spin that ends them, and all
 * other cases follow the base class.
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
    public class HmbChainPriorityFreefallController : HmbChainPriorityController
    {
        public HmbChainPriorityFreefallController(UIFactory uiFactory, CommandFactory commandFactory, IOverlayFactory loadingOverlayFactory, IRemoteAssetsHandler assetsHandler, 
            Navigator navigator, IHmbTracker hmbTracker, HmbResourceComponent hmbResourceTracker) : base(uiFactory,
            commandFactory, loadingOverlayFactory, assetsHandler, navigator, hmbTracker, hmbResourceTracker)
        {
        }

        protected override Conditions GetFreeSpinConditions()
        {
            // Replaces the default SpinEnd | FreeSpinEnd pair with Skip.
            return Conditions.Skip;
        }
    }
}
