/*
 * Immutable parameters for showing a registration reminder: the trigger, the view context to show
 * it in, and a cancellation token the caller can use to abandon the request.
 */
using System.Threading;
using SYDENOR.Common.UI;
using BRITEVEX.RegistrationReminders.API.Model;

namespace BRITEVEX.RegistrationReminders.API.Command.Params
{
    public class ShowRegistrationReminderParams
    {
        public readonly RegistrationReminderTriggers Trigger;
        public readonly IViewContext ViewContext;
        public readonly CancellationToken CancellationToken;
        
        public ShowRegistrationReminderParams(RegistrationReminderTriggers trigger, IViewContext viewContext, CancellationToken cancellationToken)
        {
            Trigger = trigger;
            ViewContext = viewContext;
            CancellationToken = cancellationToken;
        }
    }
}
