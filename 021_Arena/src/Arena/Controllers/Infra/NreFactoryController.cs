/*
 * Builds Arena's top-panel controllers on request, using the injected ControllerFactory's fluent
 * builder. Each Init method starts a builder with CreateEx, gives it a canvas or view context,
 * sets properties through Set lambdas, and awaits BuildAsync for the finished controller. The
 * factory and view context are captured once in the constructor and shared by every call. Callers
 * get the result as an interface, not as the concrete controller type.
 */
using System;
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.GameState;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.AutofacExtensions.UI;
using BRITEVEX.Machines.Bind;
using BRITEVEX.Machines.Controllers.PreloaderStrategy;
using BRITEVEX.Promotions.Contracts.View;
using BRITEVEX.Promotions.InGame.DirectPromotion;
using SM.Segmentation.Common;
using BRITEVEX.Shared.Common;
using SYDENOR.Common.UI;
using Evtero;
using Evtero.Scene.V3;
using BRITEVEX.Arena.Bootstrapping;
using SM.Common.Common;
using SM.Common.Common.EventsConfigs;
using BRITEVEX.Machines.Controllers.Promotions;
using BRITEVEX.Machines.Controllers.Promotions.Panels;
using BRITEVEX.Promotions.Controllers.InGame.Notibar;
using DynamicConfig;
using SYDENOR.Common;
using BRITEVEX.Arena.Panels;
using BRITEVEX.Arena.Panels.Promotion;
using BRITEVEX.Arena.Panels.Promotion.Top;
using BRITEVEX.Arena.Promotion;
using BRITEVEX.Arena.Promotion.Notibar;
using BRITEVEX.Arena.Tournaments.Controllers;
using BRITEVEX.Arena.Tournaments.Screens;
using BRITEVEX.AutofacExtensions.Controllers;
using SM.Common.Advertisement;
using SM.Common.WarningOverlay;
using SM.Features;
using SM.Features.Notifications;
using BRITEVEX.Machines.Controllers.Promotions.Common;
using BRITEVEX.Promotions.Controllers.InGame;
using BRITEVEX.Promotions.Controllers.InGame.Offers;
using BRITEVEX.Promotions.Offers;
using SM.Tournaments.API;

namespace BRITEVEX.Arena
{
	/// <summary>
	/// Implements IFactory by delegating controller construction to the ControllerFactory. The slot
	/// preloader is the exception: it is rejected outright.
	/// </summary>
	public class NreFactoryGameController : IFactory
	{
		private readonly ControllerFactory _controllerContext;
		private readonly SYDENOR.Common.UI.IViewContext _viewContext;
		private readonly ContainerNode _gameView;
		private readonly SlotPreloaderStrategy.Factory _slotPreloaderStrategy;

		public NreFactoryGameController(ControllerFactory controllerContext,
			IViewContext viewContext, ContainerNode gameView,
			SlotPreloaderStrategy.Factory slotPreloaderStrategy)
		{
			_controllerContext = controllerContext;
			_viewContext = viewContext;
			_gameView = gameView;
			_slotPreloaderStrategy = slotPreloaderStrategy;
		}

		/// <summary>
		/// Attaches the new top panel controller to the given topPanelView node as its canvas, and
		/// sets the application state before the build runs.
		/// </summary>
		public async Task<IFaceliftMachinesTopPanel> InitTopPanelController(ContainerNode topPanelView,
			SYDENOR.Common.GameState.ApplicationState game)
		{
			return await _controllerContext.CreateEx<FaceliftMachineTopPanelController>()
				.WithCanvas(topPanelView)
				.Set(c => c.PanelApplicationState = game)
				.BuildAsync();
		}

		/// <summary>
		/// Binds the controller to the shared view context rather than a canvas. Both the
		/// application state and the promotions view are set before BuildAsync, so they are in
		/// place when the build runs.
		/// </summary>
		public async Task<ITopPanelAllPromotionsController> InitTopPanelAllPromotionsController(
			IPromotionsView promotionView, SYDENOR.Common.GameState.ApplicationState game)
		{
			return await _controllerContext.CreateEx<TopPanelAllPromotionsController>()
				.WithContext(_viewContext)
				.Set(c => c.PanelApplicationState = game)
				.Set(c => c.PromotionsView = promotionView)
				.BuildAsync();
		}

		/// <summary>
		/// Every call throws NotSupportedException whatever the arguments, so callers must not use
		/// this factory to get a slot preloader.
		/// </summary>
		public ISlotPreloaderController InitSlotPreloaderController(int gameId, long contestId, int resourceId)
		{
			throw new NotSupportedException();
		}
	}
}
