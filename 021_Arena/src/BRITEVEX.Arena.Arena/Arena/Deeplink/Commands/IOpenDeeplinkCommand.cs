/*
 * Declares a deeplink-opening command that runs asynchronously against a given controller.
 */
using SYDENOR.Common.Controllers.Infra;
using System.Threading.Tasks;

namespace BRITEVEX.Arena.Arena.Deeplink.Commands
{
    public interface IOpenDeeplinkCommand
    {
        Task Execute(ControllerBase controller);
    }
}
