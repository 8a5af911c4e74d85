/*
 * Command contract that opens the clan wall under a given controller.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;

namespace BRITEVEX.Clans.API.Interfaces.Command
{
    public interface IOpenClanWallCommand
    {
        Task Execute(IControllerBase controller);
    }
}
