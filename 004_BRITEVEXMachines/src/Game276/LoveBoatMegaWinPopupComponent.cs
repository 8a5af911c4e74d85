/*
 * Shows the mega win popup through a MegaWinController that is given the win type, amount and
 * share flag. It also gets a LoveBoatMegaWinPopupFactory built from the UI factory and this
 * component's ResourceManager, so the popup's look comes from that factory.
 */
using System.Threading.Tasks;
using Evtero;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Controllers.Popups.MegaWin;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.Slots.Games.Game276.MegaWin;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;
using InvisibleOverlayFactory = BRITEVEX.CommonViews.Overlays.InvisibleOverlayFactory;

namespace BRITEVEX.Machines.Slots.Games.Game276
{
    internal class LoveBoatMegaWinPopupComponent : MegaWinPopupComponent
    {
        private readonly ControllerFactory _controllerFactory;
        private readonly InvisibleOverlayFactory _loadingOverlayFactory;
        private readonly UIFactory _uiFactory;

        public LoveBoatMegaWinPopupComponent(ComponentFactory componentFactory, ControllerFactory controllerFactory, InvisibleOverlayFactory loadingOverlayFactory, UIFactory uiFactory) : base(componentFactory, controllerFactory, loadingOverlayFactory)
        {
            _controllerFactory = controllerFactory;
            _loadingOverlayFactory = loadingOverlayFactory;
            _uiFactory = uiFactory;
        }

        public override Task ShowPopup(WinType winType, double winAmount, bool canShare, IViewContext viewContext = null)
        {
            // The returned task is the one from CreateAndAddController, which uses the loading
            // overlay factory while the controller is created.
            return this.CreateAndAddController<MegaWinController, Unit>(_controllerFactory, _loadingOverlayFactory, c =>
            {
                c.WinType = winType;
                c.Amount = winAmount;
                c.Share = canShare;

                c.PopupFactory = new LoveBoatMegaWinPopupFactory(_uiFactory, ResourceManager);
            }, null, viewContext ?? ViewContext);
        }
    }
}
