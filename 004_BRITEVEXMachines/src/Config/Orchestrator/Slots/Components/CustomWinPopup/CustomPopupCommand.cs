/*
 * Shows a mega-win popup for a MegaWinPopupComponent by asking the owner to create a
 * MegaWinController in a lifetime scope. WithScope must be called first, because the scope it
 * stores is passed to every later ShowPopup call. ShowPopup copies the win type, amount, share
 * flag, game id and share tokens onto the controller and gives it a CustomWinPopupFactory, so
 * popups are created from custom resources that use the given formatter.
 */
using System.Threading.Tasks;
using Autofac;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.CommonViews.Overlays;
using BRITEVEX.GameSharing.API.Model;
using BRITEVEX.Machines.Controllers.Popups.MegaWin;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using SM.TextValueFormatter.Contracts;

namespace BRITEVEX.Machines.Slots.Components.CustomWinPopup
{
    internal class CustomPopupCommand
    {
        public CustomPopupCommand(
            MegaWinPopupComponent owner,
            ControllerFactory controllerFactory,
            InvisibleOverlayFactory loadingOverlayFactory,
            UIFactory uiFactory
        )
        {
            _owner = owner;
            _controllerFactory = controllerFactory;
            _loadingOverlayFactory = loadingOverlayFactory;
            _uiFactory = uiFactory;
        }

        /// <summary>
        /// Changes this instance and returns it, so the scope stays in effect for later calls until
        /// it is set again.
        /// </summary>
        public CustomPopupCommand WithScope(ILifetimeScope scope)
        {
            _scope = scope;
            return this;
        }

        public Task ShowPopup(WinType winType, double winAmount,
            int gameId, bool canShare, IViewContext viewContext,
            IValueFormatter winAmountFormatter, ShareTokenProvider shareTokens)
        {
            // The returned task comes straight from the owner's controller creation; the
            // configuration callback runs on the new controller before it is shown.
            return _owner.CreateAndAddControllerWithScope<MegaWinController, Evtero.Unit>(
                _controllerFactory,
                _loadingOverlayFactory,
                _scope,
                c =>
                {
                    c.WinType = winType;
                    c.Amount = winAmount;
                    c.Share = canShare;
                    c.GameId = gameId;
                    // A new factory is created for each popup, so the formatter given to this call
                    // applies only to this popup.
                    c.PopupFactory =
                        new CustomWinPopupFactory(_owner.MachinesUIFactory, _uiFactory, winAmountFormatter);
                    c.ShareTokens = shareTokens;
                },
                viewContext: viewContext
            );
        }

        private readonly MegaWinPopupComponent _owner;
        private readonly ControllerFactory _controllerFactory;
        private readonly InvisibleOverlayFactory _loadingOverlayFactory;
        private readonly UIFactory _uiFactory;
        private ILifetimeScope _scope;
    }
}
