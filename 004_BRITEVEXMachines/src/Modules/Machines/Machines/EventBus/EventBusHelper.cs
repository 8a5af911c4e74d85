/*
 * Turns a publish/subscribe exchange into an awaitable request. It subscribes for the reply,
 * publishes, then awaits the first reply, or the default result if the token is cancelled.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using EventBus;

namespace BRITEVEX.Machines.EventBus
{
	public static class EventBusHelper
	{
		public static async Task<TResult> RequestWithResult<TRequest, TResult>(this IEventBusService service, string topic,
				string requestEvent, string subscribeEvent, TRequest inputModel, TResult defaultResult = default(TResult),
				CancellationToken token = default(CancellationToken))
		{
			var taskCompleteSource = new TaskCompletionSource<TResult>();
			// Subscribing before publishing means a reply raised during Publish isn't missed.
			var subscriber = service.Subscribe<TResult>(topic, subscribeEvent, taskCompleteSource.SetResult);
			service.Publish(topic, requestEvent, inputModel);
			TResult result;
			using (token.Register(() =>
				{
					taskCompleteSource.TrySetResult(defaultResult);
				}))
			{
				result = await taskCompleteSource.Task;
			}
			subscriber.Dispose();
			return result;
		}
	}
}
