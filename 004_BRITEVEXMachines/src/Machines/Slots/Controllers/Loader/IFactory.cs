/*
 * Factory contract that asynchronously builds the top panel controller from its node and the
 * application state, and the promotions controller from its view. It builds the slot preloader
 * controller synchronously.
 */
using BRITEVEX.Promotions.Contracts.View;
using SYDENOR.Common.GameState;
using System.Threading.Tasks;
using Evtero.Scene.V3;

namespace BRITEVEX.Machines.Bind
{
    public interface IFactory
    {
        Task<IFaceliftMachinesTopPanel> InitTopPanelController(ContainerNode topPanelView, ApplicationState game);

        Task<ITopPanelAllPromotionsController> InitTopPanelAllPromotionsController(IPromotionsView promotionView, ApplicationState game);

        ISlotPreloaderController InitSlotPreloaderController(int gameId, long contestId, int resourceId);
    }
}
