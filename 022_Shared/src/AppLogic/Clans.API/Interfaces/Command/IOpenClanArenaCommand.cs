/*
 * Command contract that opens the clan arena under a given controller.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;

namespace BRITEVEX.Clans.API.Interfaces.Command
{
    public interface IOpenClanArenaCommand
    {
        Task Execute(IControllerBase controller);
    }
}
