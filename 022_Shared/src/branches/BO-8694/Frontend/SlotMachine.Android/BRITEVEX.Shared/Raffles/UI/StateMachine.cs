/*
 * A small guarded state machine. Configuration holds, for each state, a list of transitions per
 * trigger, and each transition has a destination function and a guard. Fire takes the first
 * transition whose guard passes, moves to the destination that transition computes, and raises
 * Transitioned, even when the destination is the current state. Configure installs a configuration
 * and resets to its initial state, so it must be called before Fire.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRITEVEX.Shared.Raffles.UI
{
	public class StateMachine<TState, TTrigger>
	{
		public class Configuration
		{
			public class UnexpectedTransitionException : Exception
			{
			}

			public class TransitionConfiguration
			{
				public readonly Func<TState> DestinationStateAccessor;

				public readonly Func<bool> Guard;

				public TransitionConfiguration(Func<TState> destinationStateAccessor, Func<bool> guard)
				{
					this.DestinationStateAccessor = destinationStateAccessor;
					this.Guard = guard;
				}
			}

			public class StateConfiguration
			{
				private readonly Dictionary<TTrigger, List<TransitionConfiguration>> _transitions;

				/// <summary>
				/// Used when no guard is given, so such transitions always pass.
				/// </summary>
				private readonly Func<bool> _defaultGuard = () => true;

				public StateConfiguration()
				{
					_transitions = new Dictionary<TTrigger, List<TransitionConfiguration>>();
				}

				public StateConfiguration PermitTransition(TTrigger trigger, TState destination)
				{
					return PermitTransition(trigger, destination, _defaultGuard);
				}

				public StateConfiguration PermitTransition(TTrigger trigger, Func<TState> destinationSelector)
				{
					return PermitTransition(trigger, destinationSelector, _defaultGuard);
				}

				public StateConfiguration PermitTransition(TTrigger trigger, TState destination, Func<bool> guard)
				{
					// Wraps the fixed destination in a lambda, so every overload ends in the same
					// selector-and-guard form.
					return PermitTransition(trigger, () => destination, guard);
				}

				public StateConfiguration PermitTransition(TTrigger trigger, Func<TState> destinationSelector, Func<bool> guard)
				{
					if (!_transitions.TryGetValue(trigger, out List<TransitionConfiguration> transitions))
					{
						// A list is created the first time a trigger is used. Adding the same
						// trigger again appends to it, so the order of PermitTransition calls
						// decides priority.
						transitions = (_transitions[trigger] = new List<TransitionConfiguration>());
					}
					transitions.Add(new TransitionConfiguration(destinationSelector, guard));
					return this;
				}

				public IEnumerable<TransitionConfiguration> GetTransitions(TTrigger trigger)
				{
					if (!_transitions.TryGetValue(trigger, out List<TransitionConfiguration> transitions))
					{
						// An unknown trigger yields an empty list, so firing it does nothing
						// instead of throwing.
						return new List<TransitionConfiguration>(0);
					}
					return transitions;
				}
			}

			public readonly Dictionary<TState, StateConfiguration> StateConfigurations;

			public readonly TState InitialState;

			public Configuration(TState initialState)
			{
				InitialState = initialState;
				StateConfigurations = new Dictionary<TState, StateConfiguration>();
			}

			public StateConfiguration GetStateConfiguration(TState state)
			{
				// Throws KeyNotFoundException for a state never passed to Configure, so every
				// reachable state needs a Configure call, even if it has no transitions.
				return StateConfigurations[state];
			}

			public StateConfiguration Configure(TState state)
			{
				if (!StateConfigurations.TryGetValue(state, out StateConfiguration configuration))
				{
					configuration = (StateConfigurations[state] = new StateConfiguration());
				}
				return configuration;
			}
		}

		/// <summary>
		/// Starts with an empty handler, so raising the event never needs a null check.
		/// </summary>
		public event Action Transitioned = () => { };

		public TState CurrentState { get; private set; }

		private Configuration _configuration;

		public void Fire(TTrigger trigger)
		{
			// Guards are tried in registration order and stop at the first true one. The
			// destination is computed only afterwards, so it reflects the model at firing time.
			// Example: ShowTickets from Initialization with zero tickets fails the first guard and
			// takes the second entry.
			Configuration.TransitionConfiguration tc = _configuration.GetStateConfiguration(CurrentState).GetTransitions(trigger).FirstOrDefault(t => t.Guard());
			if (tc != null)
			{
				CurrentState = tc.DestinationStateAccessor();
				Transitioned();
			}
		}

		public void Configure(Configuration configuration)
		{
			_configuration = configuration;
			CurrentState = configuration.InitialState;
		}
	}
}
