/*
 * Event that carries a sharing payload, a TaskCompletionSource through which the share outcome is
 * reported, and a registration reminder trigger that defaults to ShareGift.
 */
using System.Threading.Tasks;
using Core.Controllers.Infra.Events;
using BRITEVEX.RegistrationReminders.API.Model;
using BRITEVEX.Sharing.API.Command;
using BRITEVEX.Sharing.API.Model;

namespace BRITEVEX.GameSharing.API.Model
{
	public class SlotShareEvent : IEvent
	{
		public readonly TaskCompletionSource<ShareResult> ShareTask;
		public readonly ISharing Sharing;
		public readonly RegistrationReminderTriggers ReminderTriggers;
		public SlotShareEvent(TaskCompletionSource<ShareResult> shareTask, ISharing sharing, RegistrationReminderTriggers reminderTriggers = RegistrationReminderTriggers.ShareGift) {
			ShareTask = shareTask;
			Sharing = sharing;
			ReminderTriggers = reminderTriggers;

		}
	}
}
