/*
 * Shows Moon Huntress mega-win popups by creating a MegaWinController and adding it through the
 * base component's helper. The controller receives the win type, amount and share flag, together
 * with a new game-specific popup factory that uses the component's resource manager. If no view
 * context is passed, the component's own view context is used.
 */
using SYDENOR.Common.UI;

using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.Slots.Games.Game340.MegaWin;

using System.Threading.Tasks;
using SYDENOR.Common.Controllers;
using BRITEVEX.Machines.Controllers.Popups.MegaWin;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;
using InvisibleOverlayFactory = BRITEVEX.CommonViews.Overlays.InvisibleOverlayFactory;
using BRITEVEX.Shared.Controllers;

namespace BRITEVEX.Machines.Slots.Games.Game340
{
    internal class MoonHuntressMegaWinPopupComponent : MegaWinPopupComponent
    {
        private readonly ControllerFactory _controllerFactory;
        private readonly InvisibleOverlayFactory _loadingOverlayFactory;
        private readonly UI.MachinesUIFactory _uiFactory;

        public MoonHuntressMegaWinPopupComponent(
            ComponentFactory componentFactory,
            ControllerFactory controllerFactory,
            InvisibleOverlayFactory loadingOverlayFactory,
            UI.MachinesUIFactory uiFactory)
            : base(componentFactory, controllerFactory, loadingOverlayFactory)
        {
            // These constructor arguments are also kept here because ShowPopup passes them to
            // CreateAndAddController.
            this._controllerFactory = controllerFactory;
            _loadingOverlayFactory = loadingOverlayFactory;
            this._uiFactory = uiFactory;
        }

        public override Task ShowPopup(WinType winType, double winAmount, bool canShare, IViewContext viewContext = null)
        {
            return this.CreateAndAddController<MegaWinController>(
                this._controllerFactory,
                this._loadingOverlayFactory,
                c =>
                    {
                        c.WinType = winType;
                        c.Amount = winAmount;
                        c.Share = canShare;

                        // Each call creates a new popup factory, so controllers never share
                        // factory state.
                        c.PopupFactory = new MoonHuntressMegaWinPopupFactory(
                            this._uiFactory,
                            this.ResourceManager);
                    },
                viewContext: viewContext ?? this.ViewContext);
        }
    }
}
