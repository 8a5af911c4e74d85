/*
 * Turns one incoming event into further dispatched events. AddBuilder registers a list of builders
 * under an event id. When a SimpleEventWithId with a registered id arrives, each builder in order
 * builds one event, and that event goes out through the slot event dispatcher. Every builder gets
 * a context made from the current response's icons and the incoming event's data. The incoming
 * event always goes on to the base handler afterwards, matched or not.
 */
using System;
using System.Collections.Generic;
using Core.Controllers.Infra.Events;
using ReelsEngine.BaseGame.StateMachine.States;
using ReelsEngine.Bonus.StateMachine;
using ReelsEngine.GameControllers.Interfaces;
using ReelsEngine.GameControllers.Interfaces.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.RetriggerEventsSystem;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Games.Common.RetriggerEventsSystem {
	public class RetriggerEventComponent : SlotComponentBase {
		/// <summary>
		/// Maps an event id to the builders run for it; each id holds one list, set once.
		/// </summary>
		private readonly Dictionary<string, IReadOnlyList<IRetriggerEventsBuilder>> _retriggerEventsBuildersMaps;

		public RetriggerEventComponent() {
			_retriggerEventsBuildersMaps = new Dictionary<string, IReadOnlyList<IRetriggerEventsBuilder>>();
		}

		/// <summary>
		/// A duplicate key throws rather than merging, so all builders for one id must come in a
		/// single call. An empty call registers the id with no builders.
		/// </summary>
		public void AddBuilder(string key, params IRetriggerEventsBuilder[] builders) {
			if (_retriggerEventsBuildersMaps.ContainsKey(key)) {
				throw new InvalidOperationException($"Builder with such a key: {key} is already contained");
			}

			_retriggerEventsBuildersMaps.Add(key, builders);
		}

		protected override bool HandleEvent(IEvent @event) {
			if (@event is SimpleEventWithId ev && _retriggerEventsBuildersMaps.ContainsKey(ev.Id)) {
				var builders = _retriggerEventsBuildersMaps[ev.Id];
				// One context is built per incoming event and shared by every builder in the list.
				var context = new RetriggerEventContext(CurrentResponse.Icons, ev.Data);
				foreach (var builder in builders) {
					var newEvent = builder.Build(context);
					GameEnvironment.SlotEventDispatcher.Dispatch(newEvent);
				}
			}

			return base.HandleEvent(@event);
		}
	}

	public class RetriggerEventContext {
		public IReadOnlyList<ReelLinePositionIconInfo> Icons;
		public readonly IEventData Data;

		public RetriggerEventContext(IReadOnlyList<ReelLinePositionIconInfo> icons, IEventData data) {
			Icons = icons;
			Data = data;
		}
	}
}
