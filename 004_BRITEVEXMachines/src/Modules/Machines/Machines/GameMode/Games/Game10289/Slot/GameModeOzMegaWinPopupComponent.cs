/*
 * Mega-win popup component that shows the shared MegaWinController but gives it a popup factory
 * producing this game's big-win and mega-win popups.
 */
using System.Threading.Tasks;

using SYDENOR.Common.UI;
using SYDENOR.Common.View;

using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.CommonViews.Overlays;
using BRITEVEX.GameSharing.API.Model;
using BRITEVEX.Machines.Controllers.Popups.MegaWin;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;

namespace BRITEVEX.Machines.GameMode.Games.Game10289.Slot
{
	internal class GameModeOzMegaWinPopupComponent : MegaWinPopupComponent
	{
		private readonly UIFactory _uiFactory;
		private readonly ControllerFactory _controllerFactory;
		private readonly InvisibleOverlayFactory _loadingOverlayFactory;

		public GameModeOzMegaWinPopupComponent(UIFactory uiFactory, ComponentFactory componentFactory, ControllerFactory controllerFactory, InvisibleOverlayFactory loadingOverlayFactory)
				: base(componentFactory, controllerFactory, loadingOverlayFactory)
		{
			_uiFactory = uiFactory;
			_controllerFactory = controllerFactory;
			_loadingOverlayFactory = loadingOverlayFactory;
		}

		protected override Task ShowPopupInternal(WinType winType, double winAmount, bool canShare,
				ShareTokenProvider shareTokens, IViewContext viewContext = null)
		{
			// Sets up the controller before it is added. Win type, amount, share flag and share
			// tokens come from the arguments, and the game id comes from the component. A new
			// game-specific popup factory is built on each call. When no view context is passed,
			// the component's own ViewContext is used.
			return this.CreateAndAddController<MegaWinController, Evtero.Unit>(_controllerFactory, _loadingOverlayFactory, c =>
			{
				c.WinType = winType;
				c.Amount = winAmount;
				c.Share = canShare;
				c.GameId = GameId;
				c.PopupFactory = new GameModeOzMegaWinPopupFactory(_uiFactory);
				c.ShareTokens = shareTokens;
			}, viewContext: viewContext ?? ViewContext);
		}
	}
}
