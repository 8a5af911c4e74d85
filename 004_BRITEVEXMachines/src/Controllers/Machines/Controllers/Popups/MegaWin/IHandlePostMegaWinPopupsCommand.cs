/*
 * Awaitable command taking a result-returning UI controller and a game id; its Task signals when
 * it is done.
 */
using System.Threading.Tasks;
using BRITEVEX.Machines.Controllers;
using SYDENOR.Common.Controllers.Infra;

namespace BRITEVEX.Machines.Controllers.Popups.MegaWin
{
    public interface IHandlePostMegaWinPopupsCommand
    {
        Task Execute(UIControllerWithResultBase controller, int gameId);
    }
}
