/*
 * Extension methods that set a transition's Animation to a LazyAction wrapping a caller's factory.
 * Each returns that same action so it can be used further. Two overloads pass the transition's
 * spin responses to the factory.
 */
using System;
using Evtero.Actions;
using Evtero.States;
using ReelsEngine;
using ReelsEngine.BaseGame.StateMachine.Machina.States;
using ReelsEngine.BaseGame.StateMachine.Transitions.Infra;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots
{
	public static class StateMachineExtensions
	{
		public static AbstractIntervalAction SetLazyAnimation<T>(this T @this, Func<AbstractIntervalAction> actionFactory)
			where T : AbstractTransition
		{
			// The factory is wrapped, not called, so no animation is built here.
			var result = new LazyAction(actionFactory);

			@this.Animation = result;

			return result;
		}

		public static AbstractIntervalAction SetLazyAnimation<T>(this T @this, Func<SpinResponseEx, AbstractIntervalAction> actionFactory)
			where T : AbstractTransition, IResponseTransition<SpinResponseEx>
		{
			// CurrentResponse is read inside the lambda, so the factory gets the value current
			// when the LazyAction invokes it, not the value at setup.
			var result = new LazyAction(() => actionFactory(@this.CurrentResponse));

			@this.Animation = result;

			return result;
		}

		public static AbstractIntervalAction SetLazyAnimation<T>(this T @this, Func<SpinResponseEx, SpinResponseEx, AbstractIntervalAction> actionFactory)
			where T : AbstractTransition, IResponseTransition<SpinResponseEx>
		{
			// Both responses are read when the lambda runs, with the current response first and
			// the previous one second.
			var result = new LazyAction(() => actionFactory(@this.CurrentResponse, @this.PreviousResponse));

			@this.Animation = result;

			return result;
		}
	}
}
