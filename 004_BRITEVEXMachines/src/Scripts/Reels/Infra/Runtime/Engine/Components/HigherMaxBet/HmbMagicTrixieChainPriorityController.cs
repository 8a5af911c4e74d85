/*
 * Chain-priority variant that changes two condition sets. Free spins need only FreeSpinEnd,
 * without SpinEnd. A plain spin needs SpinEnd together with CustomPopupEnd, which CheckEventResult
 * sets on EndSpinCustomPopupCompleteEvent.
 */
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Machines.Bind;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.CommonViews.Items;

namespace BRITEVEX.Machines.Slots.Components.HigherMaxBet
{
    public class HmbMagicTrixieChainPriorityController : HmbChainPriorityController
    {
        public HmbMagicTrixieChainPriorityController(UIFactory uiFactory, CommandFactory commandFactory,
            IOverlayFactory loadingOverlayFactory, IRemoteAssetsHandler assetsHandler, Navigator navigator, IHmbTracker hmbTracker, HmbResourceComponent hmbResourceTracker) : base(uiFactory, commandFactory,
            loadingOverlayFactory, assetsHandler, navigator, hmbTracker, hmbResourceTracker)
        {
        }

        protected override Conditions GetFreeSpinConditions()
        {
            // Dropping SpinEnd means free spins are governed only by the free-spin popup
            // completing.
            return Conditions.FreeSpinEnd;
        }

        protected override Conditions GetEndSpinConditions()
        {
            // A plain spin therefore also waits for the custom popup to complete, not just for the
            // spin to end.
            return Conditions.SpinEnd | Conditions.CustomPopupEnd;
        }
    }
}
