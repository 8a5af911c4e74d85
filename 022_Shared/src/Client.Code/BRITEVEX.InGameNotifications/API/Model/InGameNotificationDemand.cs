/*
 * Base demand that wraps a notification model. SetResult does nothing, and CompletionTask is an
 * already finished task that yields Nothing, so awaiting it returns at once.
 */
using System.Threading.Tasks;

namespace BRITEVEX.InGameNotifications.API.Model
{
	public class InGameNotificationDemand
	{
		public static InGameNotificationDemand Empty = new InGameNotificationDemand { Model = InGameNotificationModel.Empty };

		public InGameNotificationModel Model;

		private static Task<InGameNotificationResult> _emptyTask = Task.FromResult(InGameNotificationResult.Nothing);

		public virtual void SetResult(InGameNotificationResult result)
		{
		}

		public virtual Task<InGameNotificationResult> CompletionTask => _emptyTask;
	}
}
