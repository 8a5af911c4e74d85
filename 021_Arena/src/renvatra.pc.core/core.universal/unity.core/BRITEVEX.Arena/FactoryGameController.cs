/*
 * Builds arena controllers through the fluent ControllerFactory builder: the top panel on a given
 * canvas, the all-promotions top panel in the shared view context, and a slot game preloader. Each
 * builder sets PanelApplicationState, or the preloader strategy, before the controller is built.
 */
using System;
using System.Threading.Tasks;
using Autofac;
using Evtero.Scene.V3;
using SYDENOR.Common.GameState;
using SYDENOR.Common.UI;
using BRITEVEX.Arena.Panels;
using BRITEVEX.Arena.Panels.Promotion.Top;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Machines;
using BRITEVEX.Machines.Bind;
using BRITEVEX.Machines.Controllers;
using BRITEVEX.Machines.Controllers.PreloaderStrategy;
using BRITEVEX.Promotions.Contracts.View;

namespace BRITEVEX.Arena
{
    public class FactoryGameController : IFactory
    {
        #region Fields

        /// <summary>
        /// Holds the ControllerFactory that the three builder chains start from.
        /// </summary>
        private readonly ControllerFactory _controllerContext;
        private readonly IViewContext _viewContext;
        private readonly ContainerNode _gameView;
        private readonly SlotPreloaderStrategy.Factory _slotPreloaderStrategy;

        #endregion


        #region Constructors

        public FactoryGameController(ControllerFactory controllerContext, IViewContext viewContext,
            ContainerNode gameView, SlotPreloaderStrategy.Factory slotPreloaderStrategy)
        {
            this._controllerContext = controllerContext;
            this._viewContext = viewContext;
            this._gameView = gameView;
            _slotPreloaderStrategy = slotPreloaderStrategy;
        }

        #endregion


        public async Task<IFaceliftMachinesTopPanel> InitTopPanelController(ContainerNode topPanelView, ApplicationState game)
        {
            // The top panel is drawn on the topPanelView canvas passed in, not on the game view.
            return await _controllerContext
                .CreateEx<FaceliftMachineTopPanelController>()
                .WithCanvas(topPanelView)
                .Set(c => { c.PanelApplicationState = game; })
                .BuildAsync();
        }

        public async Task<ITopPanelAllPromotionsController> InitTopPanelAllPromotionsController(IPromotionsView promotionView, ApplicationState game)
        {
            // Both Set calls run on the same controller before it is built, giving it the game
            // state and the promotions view.
            return await _controllerContext
                .CreateEx<TopPanelAllPromotionsController>()
                .WithContext(_viewContext)
                .Set((c => { c.PanelApplicationState = game; }))
                .Set((c => { c.PromotionsView = promotionView; }))
                .BuildAsync();
        }


        public ISlotPreloaderController InitSlotPreloaderController(int gameId, long contestId, int resourceId)
        {
            // Each preloader gets its own child of the view context and draws on the shared game
            // view. Its strategy is made from gameId, contestId and resourceId by the injected
            // factory delegate, and it is built synchronously, unlike the other two controllers.
            return _controllerContext.CreateEx<MachineGamePreloaderController>()
                .WithContext(_viewContext.CreateChild())
                .WithCanvas(_gameView)
                .Set(c => { c.Strategy = this._slotPreloaderStrategy(gameId, contestId, resourceId); })
                .Build();
        }

    }
}
