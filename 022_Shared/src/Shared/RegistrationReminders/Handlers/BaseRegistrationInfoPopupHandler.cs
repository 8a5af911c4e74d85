/*
 * Template for registration popup handlers. TryHandle asks CanHandle and, on a match, awaits
 * TryHandleInternal. Otherwise it returns false and has no side effects.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;

namespace BRITEVEX.Shared.RegistrationReminders.Handlers
{
    public abstract class BaseRegistrationInfoPopupHandler : IRegistrationInfoPopupHandler
    {
        public async Task<bool> TryHandle(RegistrationInfoPopupResult result, ControllerBase controller)
        {
            if (CanHandle(result))
            {
                await TryHandleInternal(result, controller);
                // True means the result matched this handler, not that the handling action
                // succeeded.
                return true;
            }
            return false;
        }

        protected abstract bool CanHandle(RegistrationInfoPopupResult result);

        protected abstract Task TryHandleInternal(RegistrationInfoPopupResult result, ControllerBase controller);
    }
}
