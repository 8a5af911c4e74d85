/*
 * Posts an event to a control node's state machine and returns a task that completes when a named
 * callback event passes the node's filters or the token is cancelled.
 */
using System.Threading;
using System.Threading.Tasks;
using Evtero;
using Evtero.Events.Filters;
using Evtero.Ext;
using Evtero.Scene.V3;

namespace SYDENOR.Common
{
	public static class ControlNodeExtensions
	{
		public static Task PostStateMachineEventWithCallbackAsync(this ControlNode node, string eventId, string callbackId, CancellationToken token = default(CancellationToken))
		{
			var source = new TaskCompletionSource<Unit>();
			// If no state matches the event id, the task completes at once and nothing is posted.
			if (node.StateMachine.FindStateById(eventId) == null)
			{
				source.SetResult(Unit.Nothing);
			}
			else
			{
				EventFilterByEventName eventFilter = new EventFilterByEventName(callbackId, null);
				node.EventFilters.Add(eventFilter);
				System.IDisposable tokenRegistration = null;
				System.Action callback = null;
				// Whichever trigger fires first removes the filter, the handler and the token
				// registration; TrySetResult keeps a second call harmless, and cancellation also
				// completes the task normally rather than as cancelled.
				callback = () =>
				{
					eventFilter.OnEvent -= callback;
					node.EventFilters.Remove(eventFilter);
					tokenRegistration?.Dispose();
					source.TrySetResult(Unit.Nothing);
				};
				tokenRegistration = token.Register(callback);
				eventFilter.OnEvent += callback;
				node.PostStateMachineEvent(eventId);
			}

			return source.Task;
		}
	}
}
