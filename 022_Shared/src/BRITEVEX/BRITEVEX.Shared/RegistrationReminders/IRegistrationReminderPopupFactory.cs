/*
 * Builds a registration info popup for a given reminder trigger, asynchronously and cancellably.
 */
using System.Threading;
using System.Threading.Tasks;
using SYDENOR.Common.UI;
using BRITEVEX.RegistrationReminders.API.Model;

namespace BRITEVEX.Shared.RegistrationReminders
{
    public interface IRegistrationReminderPopupFactory
    {
        Task<PopupV3<RegistrationInfoPopupResult>> GetPopup(RegistrationReminderTriggers trigger, CancellationToken token);
    }
}
