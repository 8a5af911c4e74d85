/*
 * Demand whose CompletionTask stays pending until SetResult is called. A second SetResult call
 * throws InvalidOperationException from TaskCompletionSource.
 */
using System.Threading.Tasks;

namespace BRITEVEX.InGameNotifications.API.Model
{
	public class InGameNotificationDemandAsync : InGameNotificationDemand
	{
		private readonly TaskCompletionSource<InGameNotificationResult> _tcs;

		public InGameNotificationDemandAsync()
		{
			_tcs = new TaskCompletionSource<InGameNotificationResult>();
		}

		public override void SetResult(InGameNotificationResult result)
		{
			_tcs.SetResult(result);
		}

		public override Task<InGameNotificationResult> CompletionTask => _tcs.Task;
	}
}
