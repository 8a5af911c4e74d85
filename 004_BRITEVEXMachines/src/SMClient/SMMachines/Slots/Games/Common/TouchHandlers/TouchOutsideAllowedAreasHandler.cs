/*
 * Wraps a RectangularTouchFilter so callers get one parameterless Touched event whenever the
 * filter reports a touch outside its allowed areas. The two factories build the filter either for
 * the whole game screen or in AllowOnly mode around the given nodes, and hand it the top layer's
 * event-filter list. Subscribe hooks the filter event and adds the filter to that list, and
 * Unsubscribe undoes both, so the two calls should be paired.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.Events.Filters;
using Evtero.Scene.V3;
using SYDENOR.Common;

namespace BRITEVEX.Machines.Slots.Games.Common.TouchHandlers
{
	public class TouchOutsideAllowedAreasHandler : ITouchOutsideAllowedAreasHandler
	{
		/// <summary>
		/// Starts with an empty handler, so raising the event never needs a null check.
		/// </summary>
		public event Action Touched = () => { };

		private readonly RectangularTouchFilter _rectangularTouchFilter;
		private readonly List<Evtero.Events.IEventFilter> _eventFilters;

		public TouchOutsideAllowedAreasHandler(RectangularTouchFilter rectangularTouchFilter,
			List<Evtero.Events.IEventFilter> eventFilters)
		{
			_rectangularTouchFilter = rectangularTouchFilter;
			_eventFilters = eventFilters;
		}

		public static ITouchOutsideAllowedAreasHandler CreateAllScreenTouchHandler(Game game, ContainerNode topLayer,
			ExclusivityState exclusive = ExclusivityState.FullExclusive)
		{
			var rectangularTouchFilter = new RectangularTouchFilter(game, exclusive);
			return new TouchOutsideAllowedAreasHandler(rectangularTouchFilter, topLayer.EventFilters);
		}

		public static ITouchOutsideAllowedAreasHandler CreatePartScreenTouchHandler(ContainerNode topLayer,
			ExclusivityState exclusive, params AbstractNode[] objects)
		{
			var rectangularTouchFilter = new RectangularTouchFilter(RectangularTouchFilter.Mode.AllowOnly,
				"TouchOutsideAllowedAreasHandler", exclusive, objects);
			return new TouchOutsideAllowedAreasHandler(rectangularTouchFilter, topLayer.EventFilters);
		}

		public void Subscribe()
		{
			_rectangularTouchFilter.TouchOutsideAllowedAreas += TouchOutsideOnTouched;
			// Adding the filter to the layer's filter list is what lets it see input; without this
			// the event is never raised.
			_eventFilters.Add(_rectangularTouchFilter);
		}

		public void Unsubscribe()
		{
			_rectangularTouchFilter.TouchOutsideAllowedAreas -= TouchOutsideOnTouched;
			_eventFilters.Remove(_rectangularTouchFilter);
		}

		private void TouchOutsideOnTouched()
		{
			Touched();
		}
	}
}
