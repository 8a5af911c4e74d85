/*
 * Read-only argument object for a plain share command, holding the ISharing payload, the view
 * context, a cancellation token and the registration reminder trigger. Apart from the payload type
 * it mirrors ShareGiftCouponParams, including the ShareGift default for the trigger.
 */
using System.Threading;
using SYDENOR.Common.UI;
using BRITEVEX.RegistrationReminders.API.Model;
using BRITEVEX.Sharing.API.Model;

namespace BRITEVEX.Sharing.API.Command
{
    public class ShareParams
    {
        public ShareParams(ISharing sharing, IViewContext viewContext, CancellationToken cancellationToken, RegistrationReminderTriggers reminderTriggers = RegistrationReminderTriggers.ShareGift)
        {
            Sharing = sharing;
            ViewContext = viewContext;
            CancellationToken = cancellationToken;
            ReminderTriggers = reminderTriggers;
        }

        public readonly ISharing Sharing;
        public readonly IViewContext ViewContext;
        public readonly CancellationToken CancellationToken;
        public readonly RegistrationReminderTriggers ReminderTriggers;
    }
}
