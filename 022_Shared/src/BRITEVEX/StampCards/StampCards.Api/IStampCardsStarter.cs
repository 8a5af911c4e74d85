/*
 * Declares a method that returns a ControllerBase for stamp card rewards, given an IViewContext.
 */
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;

namespace BRITEVEX.StampCards.Api
{
    public interface IStampCardsStarter
    {
		ControllerBase GetStampCardsRewardController(IViewContext viewContext);
    }
}
