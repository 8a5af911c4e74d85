/*
 * Bundles four dependencies of an end-of-free-spins popup into one object: the loading overlay
 * factory, the machines event aggregator, the mega-win popup component and the sharing
 * availability provider. This lets them be passed as a single value. All four fields are readonly
 * and are set only in the constructor, so a holder never changes after construction.
 */
#region using

using SYDENOR.Common.View;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Sharing.API;

#endregion

namespace BRITEVEX.Machines.Slots.Components.PopupsComponents
{
    public class EndFreespinPopupComponentHolder
    {
        #region Fields

        public readonly IOverlayFactory LoadingOverlayFactory;

        public readonly MachinesEventAggregator MachinesEventAggregator;

        public readonly MegaWinPopupComponent MegaWinComponent;

        public readonly ISharingAvailabilityProvider SharingAvailabilityProvider;

        #endregion

        #region Ctors

        public EndFreespinPopupComponentHolder(IOverlayFactory loadingOverlayFactory,
            MachinesEventAggregator machinesEventAggregator,
            MegaWinPopupComponent megaWinComponent,
            ISharingAvailabilityProvider sharingAvailabilityProvider)
        {
            LoadingOverlayFactory = loadingOverlayFactory;
            MachinesEventAggregator = machinesEventAggregator;
            MegaWinComponent = megaWinComponent;
            SharingAvailabilityProvider = sharingAvailabilityProvider;
        }

        #endregion
    }
}
