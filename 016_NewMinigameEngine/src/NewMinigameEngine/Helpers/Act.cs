/*
 * Builds interval actions from scene operations so they can be sequenced. The Text and ChangeState
 * factories wrap a call in a FuncAction, so the change happens when the action runs and not when
 * it is created. Wait gives an empty action lasting the given time, and the remaining factories
 * hand off to library action builders.
 */
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;

namespace NewMinigameEngine.Helpers
{
	public static class Act
	{
		public static AbstractIntervalAction Text(this SceneObject so, int value)
		{
			return new FuncAction(() => so.ChangeText(value), true);
		}

		public static AbstractIntervalAction Text(this SceneObject so, long value)
		{
			return new FuncAction(() => so.ChangeText(value), true);
		}

		public static AbstractIntervalAction Text(this SceneObject so, string template, int value)
		{
			return new FuncAction(() => so.ChangeText(string.Format(template, value)), true);
		}

		/// <summary>
		/// When fromState is set, the change is skipped at run time unless that state is active at
		/// that moment (see StateHelpers.ToState).
		/// </summary>
		public static AbstractIntervalAction ChangeState(this SceneObject so, FastString stateName, FastString fromState = null)
		{
			return new FuncAction(() => so.ToState(stateName, fromState), true);
		}
		
		public static AbstractIntervalAction Wait(float howLongToWait)
		{
			return new EmptyAction(howLongToWait);
		}

		public static AbstractIntervalAction ChangeStateAndWait(this SceneObject so, FastString stateName)
		{
			return so.GetStateMachineAction(stateName);
		}

		public static AbstractIntervalAction Move(SceneObject obj, SceneObject to, int duration = 0, SceneObject from = null)
		{
			return obj.GetMoveAction(to, duration, from);
		}
	}
}
