/*
 * Command contract that shows a clan join invite under a controller and returns an OperationResult
 * wrapping Unit.
 */
using System.Threading.Tasks;
using Core;
using SYDENOR.Common.UI;
using SYDENOR.Common.Controllers.Infra;

namespace BRITEVEX.Clans.API.InviteJoin
{
    public interface IShowClanJoinInviteCommand
    {
        Task<OperationResult<Evtero.Unit>> Execute(IControllerBase controller, bool isProgressMapTxt);
    }
}
