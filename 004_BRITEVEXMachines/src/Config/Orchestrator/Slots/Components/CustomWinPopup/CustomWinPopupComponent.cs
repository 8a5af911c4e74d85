/*
 * Two mega-win popup components, one for the standard base and one for the free-fall base, that
 * route popup display through a shared CustomPopupCommand. Each builds the command once in its
 * constructor. On each ShowPopupInternal call it reapplies the current Scope, falls back to the
 * component's own ViewContext when no view context is given, and passes the public
 * WinAmountFormatter field along. The two classes contain the same logic, so a change to one
 * usually needs to be made in the other as well.
 */
using System.Threading.Tasks;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.CommonViews.Overlays;
using BRITEVEX.GameSharing.API.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using SM.TextValueFormatter.Contracts;
using BRITEVEX.Machines.Slots.FreeFallSlot.Components;

namespace BRITEVEX.Machines.Slots.Components.CustomWinPopup
{
    internal class CustomWinPopupComponent : MegaWinPopupComponent
    {
        /// <summary>
        /// Read on each popup display, so setting it after construction still takes effect; when
        /// null, the custom popups use their built-in default formatter.
        /// </summary>
        public IValueFormatter WinAmountFormatter;

        public CustomWinPopupComponent(ComponentFactory componentFactory, ControllerFactory controllerFactory,
            InvisibleOverlayFactory loadingOverlayFactory, UIFactory uiFactory) : base(componentFactory,
            controllerFactory, loadingOverlayFactory)
        {
            // Passes this component as the owner, so controllers are created through this
            // component with its MachinesUIFactory.
            _customPopupCommand = new CustomPopupCommand(this, controllerFactory, loadingOverlayFactory, uiFactory);
        }

        protected override Task ShowPopupInternal(WinType winType, double winAmount,
            bool canShare, ShareTokenProvider shareTokens, IViewContext viewContext = null)
        {
            // Scope is passed on every call because it may not yet be available when the
            // constructor runs.
            return _customPopupCommand
                .WithScope(Scope)
                .ShowPopup(winType, winAmount, GameId, canShare, viewContext ?? ViewContext,
                    WinAmountFormatter,
                    shareTokens);
        }

        private readonly CustomPopupCommand _customPopupCommand;
    }

    internal class FreeFallCustomWinPopupComponent : FreeFallMegaWinPopupComponent
    {
        public IValueFormatter WinAmountFormatter;

        public FreeFallCustomWinPopupComponent(ComponentFactory componentFactory, ControllerFactory controllerFactory,
            InvisibleOverlayFactory loadingOverlayFactory, UIFactory uiFactory) : base(componentFactory,
            controllerFactory, loadingOverlayFactory)
        {
            // Same wiring as the standard component, with this free-fall component as the owner.
            _customPopupCommand = new CustomPopupCommand(this, controllerFactory, loadingOverlayFactory, uiFactory);
        }

        protected override Task ShowPopupInternal(WinType winType, double winAmount,
            bool canShare, ShareTokenProvider shareTokens, IViewContext viewContext = null)
        {
            return _customPopupCommand
                .WithScope(Scope)
                .ShowPopup(winType, winAmount, GameId, canShare, viewContext ?? ViewContext,
                    WinAmountFormatter,
                    shareTokens);
        }

        private readonly CustomPopupCommand _customPopupCommand;
    }
}
