/*
 * Extension methods that drive scene objects' state machines by posting the target state id as an
 * event. ToState checks that the target exists and can require a given state to be active first,
 * while ToTransitionState posts without any check. The ToStateAsync overloads return tasks that
 * finish when the target state's enter action reports Done, or right away when it has none.
 * Collection overloads apply one id to every object, or pair ids with objects by position after
 * checking that the counts match.
 */
using Evtero.Events;
using Evtero.Scene;

using NewMinigameEngine.Exceptions;

using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.SceneV2.Widgets;
using Evtero.States;

namespace NewMinigameEngine.Helpers
{
	public static class StateHelpers
	{
		public static void ToState(this SceneObject obj, FastString eventId, FastString fromStateId = null)
		{
			var destState = obj.StateMachine.FindStateById(eventId);
			if (destState == null)
			{
				throw new StateNotFoundException(string.Format("Can not find state with id \"{0}\"", eventId));
			}

			// A fromStateId makes the change conditional: if that state is not active now, nothing
			// is posted and no error is raised.
			if (fromStateId != null)
			{
				var state = obj.StateMachine.FindStateById<State>(fromStateId);
				if (!obj.StateMachine.ActiveStates.Contains(state))
				{
					return;
				}
			}


			// The same id both finds the state above and travels as the event parameter.
			obj.StateMachine.PostEvent(new ParamEvent<FastString>(eventId));
		}

		public static void ToState(this SceneObject obj)
		{
			obj.ToState("default");
		}

		public static void ToState(this IEnumerable<SceneObject> sceneObjects, FastString eventId, FastString fromStateId = null)
		{
			foreach (var item in sceneObjects)
			{
				item.ToState(eventId, fromStateId);
			}
		}

		public static void ToState(this IEnumerable<SceneObject> sceneObjects, IEnumerable<FastString> eventIds, FastString fromStateId = null)
		{
			CheckLength(sceneObjects, eventIds);

			// Count and ElementAt enumerate both sequences again on each pass, so lazy sequences
			// are re-evaluated every time through.
			for (int i = 0; i < sceneObjects.Count(); i++)
			{
				sceneObjects.ElementAt(i).ToState(eventIds.ElementAt(i), fromStateId);
			}
		}

		public static void ToTransitionState(this SceneObject obj, FastString eventId)
		{
			// No lookup happens here, so an unknown id raises no StateNotFoundException.
			obj.StateMachine.PostEvent(new ParamEvent<FastString>(eventId));
		}

		public static Task ToStateAsync(this SceneObject obj, FastString eventId, FastString fromStateId = null)
		{
			var taskSource = new TaskCompletionSource<Unit>();
			return obj.ToStateAsync(eventId, taskSource, fromStateId);
		}

		/// <summary>
		/// The caller may pass its own completion source. This method completes it, and it must not
		/// already be completed.
		/// </summary>
		public static Task ToStateAsync(this SceneObject obj, FastString eventId, TaskCompletionSource<Unit> taskSource, FastString fromStateId = null)
		{
			if (fromStateId != null)
			{
				var state = obj.StateMachine.FindStateById(fromStateId);
				if (!obj.StateMachine.ActiveStates.Contains(state))
				{
					taskSource.SetResult(Unit.Nothing);
					return taskSource.Task;
				}
			}

			var st = obj.StateMachine.FindStateById(eventId);
			if (st != null)
			{
				var ae = st.EnterAction;
				if (ae != null)
				{
					// The handler is attached before the event is posted, so a Done raised while
					// posting is still caught. It detaches itself so the source completes only
					// once.
					System.Action lambda = null;
					lambda = () =>
					{
						ae.Done -= lambda;
						taskSource.SetResult(Unit.Nothing);
					};
					ae.Done += lambda;
				}
			}

			// An unknown eventId makes ToState throw StateNotFoundException, so the method throws
			// instead of returning a task.
			obj.ToState(eventId, fromStateId);

			// Without an enter action there is nothing to wait for, so the task completes just
			// after the event is posted.
			if (st == null || st.EnterAction == null)
				taskSource.SetResult(Unit.Nothing);

			return taskSource.Task;
		}
		public static async Task ToStateAsync(this IEnumerable<SceneObject> sceneObjects, FastString eventId, FastString fromStateId = null)
		{
			// All objects change at once, and the task ends when the slowest enter action reports
			// Done.
			await Task.WhenAll(sceneObjects.Select(item => item.ToStateAsync(eventId, fromStateId)).ToArray());
		}

		public static async Task ToStateAsync(this IEnumerable<SceneObject> sceneObjects, IEnumerable<FastString> eventIds, FastString fromStateId = null)
		{
			CheckLength(sceneObjects, eventIds);

			var list = new List<Task>(sceneObjects.Count());
			for (int i = 0; i < sceneObjects.Count(); i++)
			{
				list.Add(sceneObjects.ElementAt(i).ToStateAsync(eventIds.ElementAt(i), fromStateId));
			}

			await Task.WhenAll(list);
		}

		public static Task ToStateAsync(this IEnumerable<SceneObject> sceneObjects, IEnumerable<string> eventIds, FastString fromStateId = null)
		{
			// Each string is cast to FastString and forwarded to the paired overload.
			return sceneObjects.ToStateAsync(eventIds.Select(id => (FastString)id), fromStateId);
		}

		private static void CheckLength(IEnumerable<SceneObject> sceneObjects, IEnumerable<FastString> eventIds)
		{
			// This throws before any state changes, so a count mismatch leaves every object
			// untouched.
			if (sceneObjects.Count() != eventIds.Count())
			{
				throw new LengthsAreNotEqualsException();
			}
		}
	}
}
