/*
 * Handler that, given a registration popup result and a controller, asynchronously returns whether
 * it handled the result.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;

namespace BRITEVEX.Shared.RegistrationReminders.Handlers
{
    public interface IRegistrationInfoPopupHandler
    {
        Task<bool> TryHandle(RegistrationInfoPopupResult result, ControllerBase controller);
    }
}
